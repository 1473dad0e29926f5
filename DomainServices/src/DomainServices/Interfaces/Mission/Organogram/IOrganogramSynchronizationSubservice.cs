/*
 * Declares the publishing side of organogram synchronization, with one method per kind of change.
 * The changes covered are areas, enforcement areas, enforcement contacts and tasks, leaders,
 * resource assignments, data, merging, subsectors, substaging and sorting. Most methods take the
 * change contract with the affected id, mission id, a timestamp and a site id. The area and
 * enforcement delete events take the OrganogramArea entity instead.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;

namespace DomainServices.Interfaces.Mission.Organogram
{
    public interface IOrganogramSynchronizationSubservice
    {
        /// <summary>
        /// Create and edit events share the contract type and differ in the name of the supplied
        /// timestamp.
        /// </summary>
        Task PublishCreateOrganogramAreaEvent(AddEditOrganogramStandardItemContract addEditOrganogramItemContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId);
        Task PublishEditOrganogramAreaEvent(AddEditOrganogramStandardItemContract addEditOrganogramStandardItemContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        /// <summary>
        /// Delete events take only the id and the entity, with no timestamp or site id.
        /// </summary>
        Task PublishDeleteOrganogramAreaEvent(Guid id, OrganogramArea entity);
        Task PublishCreateEnforcementEvent(AddEditEnforcementAreaContract addEditEnforcementAreaContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId);
        Task PublishEditEnforcementEvent(AddEditEnforcementAreaContract addEditEnforcementAreaContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        Task PublishDeleteEnforcementEvent(Guid id, OrganogramArea entity);
        /// <summary>
        /// In the contact and task methods the timestamp parameter is named dateDeleted for add,
        /// update and delete alike.
        /// </summary>
        Task PublishAddEnforcementContact(AddEnforcementContactContract addEnforcementContactContract, Guid id, Guid missionId, DateTime dateDeleted, Guid siteId);
        Task PublishEditEnforcementContact(UpdateEnforcementContactContract addEnforcementContactContract, Guid id, Guid missionId, DateTime dateDeleted, Guid siteId);
        /// <summary>
        /// Carries no contract, only the id, mission id, timestamp and site id.
        /// </summary>
        Task PublishDeleteEnforcementContact(Guid id, Guid missionId, DateTime dateDeleted, Guid siteId);
        
        /// <summary>
        /// Task events carry the owning organogramAreaId in addition to the task id.
        /// </summary>
        Task PublishAddEnfrocementTask(Guid organogramAreaId, AddEnforcementTaskContract addEnforcementTaskContract, Guid id, Guid missionId, DateTime dateDeleted, Guid siteId);
        Task PublishUpdateEnforcementTask(Guid organogramAreaId, AddEnforcementTaskContract addEnforcementTaskContract, Guid id, Guid missionId, DateTime dateDeleted, Guid siteId);
        Task PublishDeleteEnforcementTask(Guid organogramAreaId, Guid id, Guid missionId, DateTime dateDeleted, Guid siteId);
        Task PublishMergeOrganogramAreaEvent(MergeContract mergeSectorsContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        Task PublishSubsectorOrganogramAreaEvent(AddSubsectorContract addSubsectorContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        Task PublishSubstagingOrganogramAreaEvent(AddSubstagingContract addSubstagingContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        Task PublishAssignLeaderOrganogramAreaEvent(Guid missionResourceId, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        /// <summary>
        /// Unlike the assign event above, this carries no resource id.
        /// </summary>
        Task PublishUnassignLeaderOrganogramAreaEvent( Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        /// <summary>
        /// Assign and unassign resource events take the same contract type.
        /// </summary>
        Task PublishAssignResourceEvent(AssignResourceToOrganogramContract assignResourceToOrganogramContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        Task PublishUnassignResourceEvent(AssignResourceToOrganogramContract assignResourceToOrganogramContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        Task PublishUpdateDataEvent(EditOrganogramDataContract editOrganogramDataContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        Task PublishSortOrganogramAreaEvent(SortContract sortContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
        /// <summary>
        /// Takes the entity itself and the mission id, with no timestamp or site id.
        /// </summary>
        Task PublishCreateOrganogramAreaGrpcEvent(OrganogramArea organogramArea, Guid missionId);
        /// <summary>
        /// The argument order differs from the others: missionId comes before key, and the
        /// timestamp is named utcNow.
        /// </summary>
        Task PublishAddLeaderSectorOrganogramAreaEvent(AddLeaderSectorOrganogramAreaContract getOrganogramSearchContract, Guid missionId, Guid key, DateTime utcNow, Guid newLeaderSiteId);
    }
}
