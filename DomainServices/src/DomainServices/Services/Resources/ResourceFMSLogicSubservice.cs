/*
 * Updates a MissionResource in place from an FMS status report carried by
 * UpdateMissionResourceByFMSContract, then queues client change events and asks the marker
 * subservice to send a notification. One public method copies the mission and working statuses
 * straight from the contract. The other first derives the working status from the Statuses lookup,
 * keyed by the resource's current mission status and the FMS value, and then lets the contract's
 * explicit values override it. Both keep the newest in-mission FMS status by timestamp, and both
 * end by awaiting SendMarkerNotificationIfNecessary.
 */
using System.Diagnostics;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext;
using Services.CommonServices;

namespace DomainServices.Services.Resources
{
    public class ResourceFMSLogicSubservice : IResourceFMSLogicSubservice
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDataContextProvider<DataEntitiesContext> _dataContextProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMissionResourceChangeClientNotifier _missionResourceChangeClientNotifier;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IMissionResourceMarkerSubservice _missionResourceMarkerSubservice;

		public ResourceFMSLogicSubservice(IDataContextProvider<DataEntitiesContext> dataContextProvider, 
            IMissionResourceChangeClientNotifier missionResourceChangeClientNotifier,
            IOperationContext operationContext,
            IMissionResourceMarkerSubservice missionResourceMarkerSubservice)
        {
            _dataContextProvider = dataContextProvider;
			_missionResourceChangeClientNotifier = missionResourceChangeClientNotifier;
			_missionResourceMarkerSubservice = missionResourceMarkerSubservice;
		}

		/// <summary>
		/// Maps the resource's current mission status and an FMS value to candidate working
		/// statuses; callers use only the first entry of each list. Rows exist for Available,
		/// Staging, Finished and Mission, each with entries for Status1, 3, 4, 6, 7 and 8. As an
		/// expression-bodied property it builds a fresh dictionary on every read. Example:
		/// Available with Status4 gives {OnMarch, InMission}, so OnMarch is chosen; Staging with
		/// Status8 gives InMission.
		/// </summary>
		private Dictionary<ResourceMissionStatusEnum, Dictionary<FMSResourceStatusEnum, List<ResourceWorkingStatusEnum>>> Statuses =>
                new()
                {
                    {
                        ResourceMissionStatusEnum.Available,
                        new Dictionary<FMSResourceStatusEnum, List<ResourceWorkingStatusEnum>>
                        {
                            { FMSResourceStatusEnum.Status3, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.OnMarch} },
                            { FMSResourceStatusEnum.Status4, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.OnMarch, ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status6, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Finished} },
                            { FMSResourceStatusEnum.Status7, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.OnMarch} },
                            { FMSResourceStatusEnum.Status8, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status1, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Finished} }
                        }
                    },
                    {
                        ResourceMissionStatusEnum.Staging,
                        new Dictionary<FMSResourceStatusEnum, List<ResourceWorkingStatusEnum>>
                        {
                            { FMSResourceStatusEnum.Status3, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.OnPhone} },
                            { FMSResourceStatusEnum.Status4, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.OnPhone} },
                            { FMSResourceStatusEnum.Status6, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Finished} },
                            { FMSResourceStatusEnum.Status7, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.OnPhone} },
                            { FMSResourceStatusEnum.Status8, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status1, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Finished} }
                        }
                    },
                    {
                        ResourceMissionStatusEnum.Finished,
                        new Dictionary<FMSResourceStatusEnum, List<ResourceWorkingStatusEnum>>
                        {
                            { FMSResourceStatusEnum.Status3, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status4, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status6, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Finished} },
                            { FMSResourceStatusEnum.Status7, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status8, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status1, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Finished} }
                        }
                    },
                    {
                        ResourceMissionStatusEnum.Mission,
                        new Dictionary<FMSResourceStatusEnum, List<ResourceWorkingStatusEnum>>
                        {
                            { FMSResourceStatusEnum.Status3, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Planned} },
                            { FMSResourceStatusEnum.Status4, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Planned} },
                            { FMSResourceStatusEnum.Status6, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Finished} },
                            { FMSResourceStatusEnum.Status7, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Planned } },
                            { FMSResourceStatusEnum.Status8, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.InMission} },
                            { FMSResourceStatusEnum.Status1, new List<ResourceWorkingStatusEnum>{ResourceWorkingStatusEnum.Planned} }
                        }
                    }
                };

		/// <summary>
		/// Copies the contract's statuses only when FMS, mission status and working status are all
		/// present and the resource is not currently Planned. Otherwise the statuses stay as they
		/// were, but the dates, the in-mission FMS fields and the notifications are still
		/// processed. The default modification time is the current UTC time.
		/// </summary>
		public async Task UpdateMissionResourceMissionAndWorkingStatus(UpdateMissionResourceByFMSContract contract, MissionResource missionResource, DateTime? dateModified = null)
        {
            // Captured before any change so the date stamps and the choice of notification can
            // compare old and new values.
            var previousResourceMissionStatus = missionResource.ResourceMissionStatusEnum;
            var previousResourceWorkingStatus = missionResource.ResourceWorkingStatusEnum;

            var modified = dateModified ?? DateTime.UtcNow;

            if (contract.FMS != null && contract.ResourceMissionStatusEnum != null && contract.ResourceWorkingStatusEnum != null) {
                if (missionResource.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Planned) {
                    missionResource.ResourceWorkingStatusEnum = contract.ResourceWorkingStatusEnum!.Value;
                    missionResource.ResourceMissionStatusEnum = contract.ResourceMissionStatusEnum!.Value;
                    // Only a move to Finished sets PlannedArrivalTime, which keeps just the
                    // time-of-day part of the contract's date, or null when the contract has none.
                    if (contract.ResourceWorkingStatusEnum!.Value == ResourceWorkingStatusEnum.Finished) {
						missionResource.PlannedArrivalTime = contract.PlannedArrivalDateTime?.TimeOfDay;
					}
				}
            }
			
			// The status dates move only on a real change, so repeating the same status keeps the
			// time it was first entered.
			if (previousResourceMissionStatus != missionResource.ResourceMissionStatusEnum) {
                missionResource.ResourceMissionStatusEnumDate = modified;
            }

            if (previousResourceWorkingStatus != missionResource.ResourceWorkingStatusEnum) {
                missionResource.ResourceWorkingStatusEnumDate = modified;
            }

            missionResource.DateModified = modified;
			
			// Keeps the newest FMS report: a report stamped 10:00 does not overwrite one stored at
			// 10:05, while an equal stamp does. The FMS value is stored even when the statuses
			// above were not applied.
			if (missionResource.InMissionFMSStatusDate == null || (modified >= missionResource.InMissionFMSStatusDate)) {
				missionResource.InMissionFMSStatusDate = modified;
				missionResource.InMissionFMSStatusEnum = contract.FMS;
			}

			// Notifications are queued only for missions with no end date or with an end date
			// later than the current UTC time.
			if (missionResource.Mission.EndDate == null || ((missionResource.Mission.EndDate ?? DateTime.Now) > DateTime.UtcNow)) {
				if (previousResourceMissionStatus == missionResource.ResourceMissionStatusEnum) {
                    // The event is built inside the queued lambda, so it reads missionResource's
                    // properties when the notification runs, not when it is queued.
                    _dataContextProvider.EnqueueNotification(() => _missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
                    {
                        ActionType = ActionTypeEnum.Update,
                        DepartmentStationId = missionResource.Mission.MainDepartmentStationId,
                        MissionId = missionResource.MissionId,
                        MissionResourceId = missionResource.Id,
                    }));
				}
                else {
                    // A change of mission status sends two Add events, one tagged with the new
                    // status and one with the previous status. The previous value is a captured
                    // local, so it stays fixed whatever later happens to the entity.
                    _dataContextProvider.EnqueueNotification(() => _missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
                    {
                        ActionType = ActionTypeEnum.Add,
                        MissionId = missionResource.MissionId,
                        DepartmentStationId = missionResource.Mission?.MainDepartmentStationId,
                        MissionResourceId = missionResource.Id,
                        ResourceMissionStatus = missionResource.ResourceMissionStatusEnum
                    }));

                    _dataContextProvider.EnqueueNotification(() => _missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
                    {
                        ActionType = ActionTypeEnum.Add,
                        MissionId = missionResource.MissionId,
                        DepartmentStationId = missionResource.Mission?.MainDepartmentStationId,
                        MissionResourceId = missionResource.Id,
                        ResourceMissionStatus = previousResourceMissionStatus
                    }));
                }
			}

            await SendMarkerNotificationIfNecessary(missionResource);
		}
		
		/// <summary>
		/// Derives the working status from Statuses. Then, if the report is not older than the
		/// stored in-mission FMS date, it stores the FMS value and lets any mission or working
		/// status in the contract override the derived one. Example: a resource in Mission that
		/// receives Status3 becomes Planned, unless a newer report's contract also carries a
		/// working status.
		/// </summary>
		public async Task UpdateMissionResourceWorkingStatus(UpdateMissionResourceByFMSContract contract, MissionResource missionResource, DateTime? dateModified = null)
        		{
        			var modified = dateModified ?? DateTime.UtcNow;
        			if (contract.FMS != null) {
                        // A mission status with no row in Statuses is skipped. Only New, OnCall,
                        // ContinuesCall and ScheduledMission have rows. An FMS value with no
                        // entry for that mission status is skipped, leaving the working status
                        // as it was.
                        if (Statuses.TryGetValue(missionResource.ResourceMissionStatusEnum, out var fmsStatuses) && fmsStatuses.TryGetValue(contract.FMS.Value, out var newResourceWorkingStatusEnum)) {
                            using (_dataContextProvider.CreateSharedDataContextScope()) {
                                // First() takes the leading candidate; every list in Statuses has
                                // at least one entry, so a successful lookup always yields a
                                // value.
                                missionResource.ResourceWorkingStatusEnum = newResourceWorkingStatusEnum.First();
                                missionResource.ResourceWorkingStatusEnumDate = modified;
                            }
                        }
        			}
        
        			// Starts true for a resource with no stored in-mission FMS date; otherwise the
        			// newest-wins test applies, and equal timestamps are accepted.
        			bool shouldUpdateInMissionStatus = true;
        			if (missionResource.InMissionFMSStatusDate is not null) {
                        shouldUpdateInMissionStatus = modified >= missionResource.InMissionFMSStatusDate;
                    }
                    
                    if (shouldUpdateInMissionStatus) {
            			missionResource.InMissionFMSStatusDate = modified;
            			missionResource.InMissionFMSStatusEnum = contract.FMS;
            
            			// Contract values are applied after the table lookup, so they win over the
            			// derived working status; the working status date is not restamped for
            			// this override.
            			if (contract.ResourceMissionStatusEnum.HasValue) {
            				missionResource.ResourceMissionStatusEnum = contract.ResourceMissionStatusEnum.Value;
            			}
            
            			if (contract.ResourceWorkingStatusEnum.HasValue) {
            				missionResource.ResourceWorkingStatusEnum = contract.ResourceWorkingStatusEnum.Value;
            			}
                    }
        			
        			// DateModified is set even when the report was too old to change the statuses.
        			missionResource.DateModified = modified;
        			
        			// This event is built before it is queued, so it holds the mission status as
        			// it stands now. An Update event is queued on every call, with no check of the
        			// mission's end date.
        			var missionResourceChangedEvent = new MissionResourceChangedEvent
        			{
        				ActionType = ActionTypeEnum.Update,
        				MissionId = missionResource.MissionId,
        				DepartmentStationId = missionResource.Mission.MainDepartmentStationId,
        				MissionResourceId = missionResource.Id,
        				ResourceMissionStatus = missionResource.ResourceMissionStatusEnum
        			};
        			
        			_dataContextProvider.EnqueueNotification(() => _missionResourceChangeClientNotifier.MissionResourceChanged(missionResourceChangedEvent));

        			await SendMarkerNotificationIfNecessary(missionResource);
        		}

		/// <summary>
		/// Passes every call to the marker subservice with no check of its own; both public methods
		/// await it as their last step.
		/// </summary>
		private async Task SendMarkerNotificationIfNecessary(MissionResource missionResource)
        {
            await _missionResourceMarkerSubservice.SendNotification(missionResource);
        }
    }
}
