using System;
using System.Threading.Tasks;
using DomainServices.Dto.Mission.General.MissionChecklist;

namespace Interfaces.Mission
{
    /// <summary>
    /// Describes initializing the mission checklist
    /// </summary>
    public interface IMissionCheckListInitializationService
    {
        /// <summary>
        /// Initialize checklist
        /// </summary>        
        Task InitializeForMission(Guid missionId, string keyword, Guid?  departmentStationId);
    }
}
