/*
 * Declares mission information editing: fetching an edit form, saving it, and reading base info
 * for a mission id.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;

namespace DomainServices.Interfaces.Missions
{
    public interface IMissionInformationService
    {
        /// <summary>
        /// isMultiMission defaults to false.
        /// </summary>
        Task<MissionInformationFormContract> GetEditForm(Guid id, bool isMultiMission = false);
        Task<OperationResultContract> Edit(MissionInformationFormInputContract editContract, DateTime? dateModified = null);
        Task<MissionBaseInfoContract> GetMissionBaseInfo(Guid id);
    }
}
