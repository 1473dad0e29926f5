/*
 * Declares publishing of victim synchronization events. It covers single create and edit, a
 * combined add-or-edit, multiple adds, deletion by a list of ids, and favourite changes. Each call
 * takes the mission id, a timestamp and a site id.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Victims;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Mission.Organogram
{
    public interface IVictimSynchronizationSubservice
    {
        Task PublishCreateSingleVictimEvent(AddSingleVictimContract contract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId);
        Task PublishEditSingleVictimEvent(EditSingleVictimContract editSingleVictimContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId);
        /// <summary>
        /// The shared AddEditVictimContract comes with an explicit SynchronizationEventType
        /// argument.
        /// </summary>
        Task PublishAddEditSingleVictimEvent(AddEditVictimContract editSingleVictimContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId, SynchronizationEventType type);

        /// <summary>
        /// Multiple-add, delete and favourite events take no separate victim id parameter.
        /// </summary>
        Task PublishAddMultipleVictimEvent(AddMultipleVictimsSynchronizationContract addMultipleVictimsSynchronizationContract, Guid missionId, DateTime dateCreated, Guid siteId);

        Task PublishDeleteVictimEvent(ListIdsContract deleteContract, Guid missionId, DateTime dateDeleted, Guid siteId);

        Task PublishIsFavouriteVictimEvent(VictimIsFavouriteContract victimIsFavouriteContract, Guid missionId, DateTime date, Guid siteId);
    }
}
