/*
 * Declares how mission changes are published as synchronization events and how synchronization is
 * started for new or existing missions. Every Publish method takes a siteId, and most also take
 * the mission id or key and a modification date. Events can also be published as a list through
 * PublishMissionEvents.
 */
using MiviZo.RestApi.Contracts.Mission;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Missions;
using DomainServices.Dto.Synchronization.Mission;

namespace DomainServices.Interfaces.Missions;

public interface IMissionSynchronizationSubservice
{
    Task PublishCreateMissionEvent(AddSingleMissionSynchronizationContract addEditMissionContract, Guid key, Guid siteId);
    Task PublishCreateMultipleMissionEvent(AddMultipleMissionSynchronizationContract addEditMultipleMissionContract, Guid key, Guid siteId);
    Task PublishEditMissionEvent(MissionInformationFormInputContract missionInformationFormInputContract, Guid missionId, DateTime dateModified, Guid siteId);
    Task PublishApiEditMissionEvent(MissionRestApiContract contract, Guid missionId, DateTime dateModified, Guid siteId);
    Task PublishLockMissionEvent(Guid missionId, DateTime dateModified, Guid siteId);
    Task PublishUnLockMissionEvent(Guid missionId, DateTime dateModified, Guid siteId);
    Task PublishUpdateDepartmentMissionEvent(Guid missionId, DateTime dateModified, Guid siteId);
    Task PublishElsTakeoverMissionEvent(MissionTakeoverContract contract, Guid siteId);
    /// <summary>
    /// Unlike the Publish methods, this takes the Mission entity itself and no siteId.
    /// </summary>
    Task AssignMissionGlobalNumber(DomainModel.Entitites.Mission mission);
    Task PublishUpdateMissionGlobalNumberEvent(UpdateMissionGlobalNumberSynchronizationContract updateMissionGlobalNumberSynchronizationContract, Guid key, Guid siteId);
    /// <summary>
    /// deleteDate is required here, while PublishUnDeleteMissionEvent takes it as a nullable
    /// DateTime?.
    /// </summary>
    Task PublishDeleteMissionEvent(Guid Key, Guid siteId, DateTime deleteDate);
    Task PublishUpdateSharingSettings(MissionShareFormInputContract missionShareFormInputContract, Guid missionId, DateTime dateModified, Guid siteId);
    Task PublishUpdateMainDepartment(ChangeDepartmentContract changeDepartmentContract, Guid missionId, DateTime dateModified, Guid siteId);
    /// <summary>
    /// Overloaded: one form takes the add DTO and the resulting MissionInfoDto, the other only a
    /// mission id, with regenerateEvents defaulting to false.
    /// </summary>
    Task TryRunSynchronizationForNewMission(AddEditMissionDto addEditMissionDto, MissionInfoDto missionData);
    Task TryRunSynchronizationForNewMission(Guid missionId, bool regenerateEvents = false);
    Task TryRunSynchronizationForExistingMission(Guid missionId);
    Task SynchronizeMultipleMissionIfPossible(AddEditMultipleMissionContract addEditMultipleMissionContract, MissionInfoDto missionData);
    Task PublishUseOrgangramTemplate(AddOrganogramTemplateMissionContract addOrganogramTemplateMissionContract, Guid missionId,DateTime dateCreated, Guid siteId);

   /// <summary>
   /// Returns an IDisposable, so the scope ends when it is disposed. Wrapping it in a using block
   /// ends it even if an exception is thrown.
   /// </summary>
   IDisposable BeginSynchronizationSuspendedEventEmittingScope();
   Task PublishMissionEvents(List<BaseMissionSynchronizationEvent> events);

    Task PublishDisableMissionSynchronizationForClient(string clientName, Guid missionId, Guid siteId);

    Task PublishUnDeleteMissionEvent(Guid missionId, Guid missionSiteId, DateTime? deleteDate);
}
