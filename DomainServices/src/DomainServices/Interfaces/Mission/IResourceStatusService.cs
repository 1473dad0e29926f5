/*
 * Declares the mission-resource status operations: sending dispatch and video documentation notes,
 * changing mission and dispatch-note processing status, building the change form, and a
 * synchronous lookup of working statuses.
 */
using DomainServices.Contracts.Mission.Resources;
using Common.Enums.EntityEnums;
using global::Contracts.Messages;

namespace DomainServices.Interfaces.Mission
{
    public interface  IResourceStatusService
    {
        Task SendDispatchNote(SendDispatchNoteContract contract);
        /// <summary>
        /// The timestamp is optional and defaults to null.
        /// </summary>
        Task ChangeMissionStatus(ChangeResourcesMissionStatusContract contract, DateTime? dateModified = null);
        /// <summary>
        /// Takes the same contract and optional timestamp as ChangeMissionStatus, plus an
        /// IgnorePermission flag that defaults to false.
        /// </summary>
        Task ChangeMissionStatusWithoutSendingDisaptchNote(ChangeResourcesMissionStatusContract contract, DateTime? dateModified = null,  bool IgnorePermission = false);
      
        
        Task ChangeDispatchNoteProcessingStatus(ChangeDispatchNoteProcessingStatusContract contract);
        Task<ChangeResourcesMissionStatusFormContract> GetChangeMissionStatusForm(GetChangeResourcesMissionStatusFormContract contract);
        /// <summary>
        /// Takes the current working status and an optional previous one for a single resource.
        /// resourcetemplateId may be null, and fromBAO defaults to false.
        /// </summary>
        Task MoveMissionResourceToFinishedInOtherMissions(Guid missionId, bool isSingleMissionResource, ResourceWorkingStatusEnum currentResourceWorkingStatus, ResourceWorkingStatusEnum? previousResourceWorkingStatus, Guid resourceId, Guid? resourcetemplateId, bool fromBAO = false);
         /// <summary>
         /// The one synchronous member here: it maps a mission status to a sequence of
         /// working-status contracts.
         /// </summary>
         IEnumerable<ResourceWorkingStatusResourceContract> GetWorkingStatuses(ResourceMissionStatusEnum missionStatus);
        Task SendVideoDokumentationNote(SendVideoDokumentationMessageContract contract);
        

    }
}
