/*
 * Mission operations for the current user's session: listing missions for a heat map or a switch
 * picker, opening, switching and exiting missions, and locking, unlocking and soft-deleting them.
 * Open checks whether the mission may be opened and whether the requested roles are free before it
 * changes anything, then works out read-only and partly-shared flags and hands the open to the
 * user session manager. Lock, unlock and delete share one pattern: load the mission, change it and
 * persist it through the repository, then notify simulation templates, clients, markers,
 * synchronization and the mission notification handler. When a single lock, unlock or delete finds
 * no mission, it returns success without doing anything.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dto.Missions;
using Microsoft.EntityFrameworkCore;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Import;
using Common;
using Common.Exceptions;
using Contracts.Missions;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using Framework.Exceptions;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using DomainServices.Notifications.Grpc;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.RestApi.Contracts.Mission;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService, IExportableEntityService<MissionFormImportInputContract>, IImportableEntityService<MissionFormImportInputContract>, IUniqueEntityService, IAddableEntityService<MissionFormImportInputContract>, IEditableEntityService<MissionFormImportInputContract>
    {
        /// <summary>
        /// Throws ArgumentNullException when the search contract is null; otherwise the search is
        /// narrowed by the caller's user session before the query is built.
        /// </summary>
        public async Task<List<GetMissionListHeatMapDto>> GetListForHeatMap(GetMissionSearchContract missionSearchContract, bool isEls)
        {
            ArgumentNullException.ThrowIfNull(missionSearchContract, nameof(missionSearchContract));
            
            var securityContext = _securityContextProvider.Get();

            // The session is looked up by the user id of the current security context, so the
            // filters reflect that user's session.
            var userSession = await _userSessionManager.FindUserSession(securityContext.UserId);
            var missionGetQueryContract = await _getMissionQueryContractCreator.Create(missionSearchContract, userSession, true);

            // The query is only composed here; it runs inside GetMissionListForHeatMap, so a
            // deadlock retry runs the same composed query again.
            var query = await _missionQueryingService.GetFilteredAndSortedQuery(missionGetQueryContract);

            // Get the list with deadlock retry policy (3 retries, 100ms base delay)
            return await PolicyBuilderHelper
                .GetAsyncRetryPolicyOnSqlDeadlock(retryCount: 3, sleepDurationInMilliseconds: 100)
                .ExecuteAsync(async () => await GetMissionListForHeatMap(query, missionSearchContract, isEls));
        }

        /// <summary>
        /// True when any stored mission has this id; the check runs through the repository
        /// predicate without loading the entity.
        /// </summary>
        public bool Any(Guid id)
        {
            return _missionRepository.Any(x => x.Id == id);
        }
        
        
        /// <summary>
        /// Maps an entity to a list row. The state history and the main station name are passed in
        /// by the caller instead of being read from the entity, and the station name stays null
        /// when it is left out.
        /// </summary>
        private static GetMissionListDto GetMissionDTO(Mission childMission, IEnumerable<MissionStateHistoryContract> stateHistory, string mainDepartmentStationName = null)
        {
            // MissionDetailedState takes the same MissionState value as MissionState. isSubMission
            // is true whenever ParentMissionId has a value. When ChildMissions is null, the
            // comparison null > 0 yields false, so isParentMission is false.
            return new()
            {
                Id = childMission.Id,
                StartDate = childMission.StartDate,
                EndDate = childMission.EndDate,
                
                YearId = childMission.YearId,
                DispatchNumber = childMission.DispatchNumber,

                AlarmKeyword = childMission.AlarmKeyword,
                AlarmDefinition = childMission.AlarmDefinition,
                AlarmDetail = childMission.AlarmDetail,

                HistoryInformation = childMission.HistoryInformation,

                MissionType = childMission.MissionType,
                MissionCategory = childMission.MissionCategory,

                IsLocked = childMission.IsLocked,
                IsDeleted = childMission.IsDeleted,
                CanShare = childMission.CanShare, 
                IsElsTakenover = childMission.IsElsTakenover,
              
                
                MapLatitude = childMission.MapLatitude,
                MapLongitude = childMission.MapLongitude,
                MapAddress = childMission.MapAddress,

                CreatorUserId = childMission.CreatorUserId,
                MainDepartmentStationId = childMission.MainDepartmentStationId,
                MainDepartmentStation = mainDepartmentStationName,

                Street = childMission.Street,
                StreetNumber = childMission.StreetNumber,
                City = childMission.City,
                PostCode = childMission.PostCode,
                Priority = new (childMission.Priority),

                SimulationStartDate = childMission.SimulationStartDate,

                DateCreated = childMission.DateCreated,
                DateModified = childMission.DateModified,
                
                MissionState = childMission.MissionState,
                MissionStateHistories = stateHistory, 
                MissionDetailedState = childMission.MissionState,
                
                ParentMissionId = childMission.ParentMissionId,
                isSubMission = childMission.ParentMissionId.HasValue,
            
                isParentMission = childMission.ChildMissions?.Count() > 0,
                
                StateIcon = EnumImageContract<MissionStateEnum>.Get(childMission.MissionState),
                
                Description = childMission.Description,
                MissionAsOrganogramArea = childMission.MissionAsOrganogramArea
            };
        }

        /// <summary>
        /// Picker list for switching missions: only the given ids, only active missions, only the
        /// categories from CategoriesForListForSwitch, sorted by MissionState descending.
        /// </summary>
        public async Task<List<GetMissionForSwitchContract>> GetListForSwitch(ListIdsContract idsContract)
        {
            var missionSearchContract = new GetMissionSearchContract
            {
                MissionIds = idsContract.Ids,
                Filters = new()
                {
                    MissionState = new List<MissionStateLabelEnum> { MissionStateLabelEnum.Active },
                    MissionCategory = MissionCategoryEnumHelper.CategoriesForListForSwitch
                },
                SortColumn = MissionFilterSortColumn.MissionState,
                SortDirection = ListSortDirection.Descending
            };
            
            // No user session is passed here, unlike the heat map path, so the query contract is
            // built without session-specific input.
            var missionGetQueryContract = await _getMissionQueryContractCreator.Create(missionSearchContract, null, false);
            // The projection and Take(50) are applied to the query before ToListAsync, so at most
            // the first 50 rows after sorting come back even when more ids are given.
            return await (await _missionQueryingService
                .GetFilteredAndSortedQuery(missionGetQueryContract))
                .Select(x => new GetMissionForSwitchContract()
                {
                    Id = x.Id,
                    StartDate = x.StartDate,
                    YearId = x.YearId,
                    DispatchNumber = x.DispatchNumber,
                    AlarmKeyword = x.AlarmKeyword,
                    AlarmDetail = x.AlarmDetail,
                    MapAddress = x.MapAddress
                })
                .Take(50)
                .ToListAsync();
        }

        /// <summary>
        /// Rejects the open when a requested role is single-login, is already held by a logged-in
        /// user in this mission, and is not listed for takeover. For example, a single-login role R
        /// that is active fails the check, but passes once R is in RolesIdsToTakeover.
        /// </summary>
        private async Task<bool> AreRolesValid(OpenMissionContract openMissionContract)
        {
            var roles = await GetActiveRoleListForMission(openMissionContract.MissionId);
            // These are the ids of roles that some user already holds in this mission; a requested
            // role is only a conflict if it is in this set.
            var activeRoleIds = roles.Where(x => x.IsAnyLoggedUserInSelectedMission).Select(x => x.Id).ToList();

            foreach (var role in openMissionContract.RolesIds)
            {
                var roleInfo = roles.FirstOrDefault(s => s.Id == role);
                // The property pattern is also false when roleInfo is null, so a requested role
                // missing from the mission's role list never blocks the open.
                if (roleInfo is { IsMultipleLoginRole: false } &&
                    activeRoleIds.Contains(role) &&
                    !openMissionContract.RolesIdsToTakeover.Contains(role))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A mission that is not active opens read-only. A user of another department works
        /// through that department's share: read-only unless the share grants full access, and
        /// partly shared when the share is limited to an organogram area.
        /// </summary>
        private async Task<(bool IsReadonly, bool IsPartlyShared)> IsReadonly(Guid missionId, Guid? userDepartmentStationId, Guid? missionDepartmentStationId, MissionStateLabelEnum missionState)
        {
            var isReadonly = missionState != MissionStateLabelEnum.Active;

            // A user with no department station, or one in the mission's own station, skips the
            // share lookup. Such a user is read-only only when the mission is inactive, and is
            // never partly shared.
            if (userDepartmentStationId == null || userDepartmentStationId == missionDepartmentStationId)
            {
                return (isReadonly, false);
            }

            var share = await _missionShareConfigurationRepository.GetFirstOrDefaultAsync(s =>
                s.MissionId == missionId && s.DepartmentStationId == userDepartmentStationId);

            // With no share, share?.HasFullAccess is null, which is not true, so the result is
            // (true, false). An active mission whose share has full access and an organogram area
            // gives (false, true).
            return (isReadonly || share?.HasFullAccess != true, share?.OrganogramAreaId != null);
        }

        /// <summary>
        /// Opens the mission for the current user with the requested roles
        /// </summary>
        public async Task<OpenMissionResultContract> Open(OpenMissionContract openMissionContract)
        {
            // The department station of the current user, taken from the security context, is
            // later compared with the mission's main station to decide read-only access.
            var securityContext = _securityContextProvider.Get();
            // Both checks run before any state change, so a rejected open leaves the mission and
            // the session untouched.
            var canOpenResult = await CanOpenMission(openMissionContract.MissionId);
            if (!canOpenResult.CanOpen)
            {
                return OpenMissionResultContract.Error(canOpenResult.Message);
            }
            
            if (!await AreRolesValid(openMissionContract))
            {
                return OpenMissionResultContract.Error("Roles are not valid.");
            }

            // Copying command and dispatch data and updating the open date happen only after both
            // checks have passed.
            await _missionSubservice.CopyCommandAndDispatchIfNecessary(openMissionContract.MissionId);
            await _missionSubservice.UpdateOpenDate(openMissionContract.MissionId);

            // The mission's station, category and state come from the CanOpenMission result, so
            // the mission is not loaded a second time.
            var (isReadonly, isPartlyShared) = await IsReadonly(openMissionContract.MissionId, securityContext.DepartmentStationId, canOpenResult.MissionDepartmentStationId, canOpenResult.MissionState);

            // The session manager receives the computed flags, but the response below reports the
            // flags and category that the session manager returns.
            var openMissionResult = await _userSessionManager.OpenMission(openMissionContract.MissionId, canOpenResult.MissionCategory, openMissionContract.RolesIds, openMissionContract.RolesIdsToTakeover, isReadonly, isPartlyShared);   
            var messageUserConfiguration  = await _messageService.GetConfiguration();
            
            // Success reflects the session manager's result; a failure there still produces a
            // contract carrying its message.
            return new OpenMissionResultContract(openMissionResult.Success)
            {
                IsReadonly = openMissionResult.IsReadonly,
                IsPartlyShared = openMissionResult.IsPartlyShared,
                SkippedRoles = openMissionResult.SkippedRoles,
                MessageUserConfiguration = messageUserConfiguration,
                MissionCategory = openMissionResult.MissionCategory,
                Message = openMissionResult.Message
            };
        }

        public async Task<OperationResultContract> EditMission(MissionRestApiContract contract)
        {
            // The id is set after conversion, and the main department station is passed to
            // EditMission as a separate argument.
            var missionDto = AddEditMissionDto.FromContract(contract);
            missionDto.Id = contract.Id;

            return await _missionSubservice.EditMission(missionDto, departmentStationId: contract.MainDepartmentStationId);
        }

        /// <summary>
        /// Switch user in another mission
        /// </summary>
        public async Task<OpenMissionResultContract> Switch(Guid id)
        {
            // Switching reuses the roles the user already holds in the current session.
            var currentUserSession = await _userSessionManager.GetCurrentUserSession();

            // A user with no active roles has nothing to carry into the new mission, so the switch
            // is refused with a validation error.
            if (currentUserSession.ActiveRoles == null || currentUserSession.ActiveRoles.Count == 0)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(currentUserSession.ActiveRoles),
                    ClientMessage = new TranslatedClientMessage("MissionSwitch_NoActiveRolesForUser")
                });
            }

            // Switching into the mission the user already has open is refused instead of reopening
            // it.
            if (currentUserSession.CurrentMissionId == id)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(id),
                    ClientMessage = new TranslatedClientMessage("MissionSwitch_UserAlreadyInMission")
                });
            }

            var activeRoles = currentUserSession.ActiveRoles.Select(x => x.RoleId).ToList();


            // Goes through the full Open path, so CanOpenMission, role validation and read-only
            // evaluation all apply. Only RolesIds is set on the contract.
            return await Open(new OpenMissionContract
            {
                MissionId = id,
                RolesIds = activeRoles
            });
        }

        /// <summary>
        /// Exits user from opened mission
        /// </summary>
        public async Task<OperationResultContract> Exit(Guid id)
        {
           // Unlike lock, unlock and delete, a missing id here throws ObjectNotFoundException
           // instead of returning success.
           if (_missionRepository.Any(a => a.Id == id) is false)
           {
               throw new ObjectNotFoundException($"Cannot find mission with id {id}");
           }

            // The user's maps in the mission are exited before the mission is closed in the user
            // session.
            await _missionMapSubservice.ExitCurrentUserMapsInMission(id);
            await _userSessionManager.CloseMission(id);

            return new OperationResultContract(true, "");
        }
        
        /// <summary>
        /// Locks single mission
        /// </summary>
        public async Task<OperationResultContract> LockSingle(Guid id, DateTime? dateModified = null)
        {            
            // A missing mission counts as success, so repeated or stale lock requests do not fail.
            Mission mission = await _missionRepository.GetFirstOrDefaultAsync(m => m.Id == id);
            if (mission is null)
            {
                return new OperationResultContract(true, "");
            }
            
            // The same timestamp is written to DateModified and published in the lock event.
            DateTime modified = dateModified ?? DateTime.UtcNow;
            // The mission is changed in memory here and only stored by the UpdateAsync call below.
            _missionLockingSubservice.SetMissionEntityLocked(mission);
            mission.DateModified = modified;
            
            await _missionRepository.UpdateAsync(mission);

            // Every map in the mission is exited, not only the current user's, once the lock has
            // been stored.
            await _missionMapSubservice.ExitAllMapsInMission(mission.Id);
            await SendChangeRequestsToSimulationTemplate(new [] { mission });
            
            await _missionChangeClientNotifier.Notify(new MissionLockEvent()
            {
                ActionType = ActionTypeEnum.Update,
                MissionIds = new List<Guid> { id }
            });
            
            await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(id);
            await _missionMarkerSubservice.SendMarkerDeletedNotificationAsync(mission);

            await _missionSynchronizationSubservice.PublishLockMissionEvent(mission.Id, modified, mission.SiteId);

            // The factory is called for each notification, so each call gets the handler instance
            // it returns.
            var missionHandler = _missionNotificationHandlerFactory();
            await missionHandler.Handle(new MissionNotification(mission, MissionNotificationChangeType.Locked), CancellationToken.None);

            //kvoli tomu ze pri performLogout vonku ešte v aplikácií ostane otvorená misia....
            await _userSessionManager.RemoveOpenedMissionForUsers(id);
            return new OperationResultContract(true, "");
        }
        
        /// <summary>
        /// Locks missions
        /// </summary>
        public async Task<OperationResultContract> LockMany(ListIdsContract lockMissionContract, DateTime? dateModified = null)
        {
            // Ids with no matching mission are skipped without error; an empty match still returns
            // success.
            var missions = await
                _missionRepository.GetMany(a => lockMissionContract.Ids.Contains(a.Id))
                    .ToListAsync();

            DateTime modified = dateModified ?? DateTime.UtcNow;
            
            // Locking, map exit and synchronization run for each mission in turn, before the batch
            // is saved.
            foreach (var mission in missions)
            {
                _missionLockingSubservice.SetMissionEntityLocked(mission, modified);
                await _missionMapSubservice.ExitAllMapsInMission(mission.Id);
                await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);
            }

            // Simulation template change requests for the whole batch are sent before the single
            // save that follows.
            await SendChangeRequestsToSimulationTemplate(missions);
            
            // All locked missions are stored in one range update.
            await _missionRepository.UpdateRangeAsync(missions);

            // Each mission gets its own lock event and marker-deleted notification instead of one
            // event listing all ids.
            foreach (var item in missions)
            {
                await _missionChangeClientNotifier.Notify(new MissionLockEvent()
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionIds = new List<Guid> { item.Id }
                });
                await _missionMarkerSubservice.SendMarkerDeletedNotificationAsync(item);
            }

            // Lock events are published with the shared timestamp, and sessions are cleared for
            // each mission in the batch.
            foreach (var mission in missions)
            {
                await _missionSynchronizationSubservice.PublishLockMissionEvent(mission.Id, modified, mission.SiteId);

                //kvoli tomu ze pri performLogout vonku ešte v aplikácií ostane otvorená misia....
                await _userSessionManager.RemoveOpenedMissionForUsers(mission.Id);

                var missionHandler = _missionNotificationHandlerFactory();
                await missionHandler.Handle(new MissionNotification(mission, MissionNotificationChangeType.Locked), CancellationToken.None);
            }

            return new OperationResultContract(true, "");
        }
        
        /// <summary>
        /// Unlocks single mission
        /// </summary>
        public async Task<OperationResultContract> UnlockSingle(Guid id, DateTime? dateModified = null)
        {
            // A missing mission is treated as success, the same as in LockSingle.
            var mission = await _missionRepository.GetSingleOrDefaultAsync(m => m.Id == id);

            if (mission is null)
            {
                return new OperationResultContract(true, "");
            }

            // Here the timestamp is only used in the unlock event published below.
            DateTime modified = dateModified ?? DateTime.UtcNow;
            _missionLockingSubservice.SetMissionEntityUnlocked(mission);

            await _missionRepository.UpdateAsync(mission);

            await _missionChangeClientNotifier.Notify(new MissionLockEvent()
            {
                ActionType = ActionTypeEnum.Update,
                MissionIds = new List<Guid> { id }
            });
            // Markers receive an update notification after unlocking, whereas locking sends a
            // delete notification.
            await _missionMarkerSubservice.SendMarkerUpdatedNotificationAsync(mission);

            await _missionSynchronizationSubservice.PublishUnLockMissionEvent(mission.Id, modified, mission.SiteId);
            await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);
            
            var missionHandler = _missionNotificationHandlerFactory();
            await missionHandler.Handle(new MissionNotification(mission, MissionNotificationChangeType.UnLocked), CancellationToken.None);
            
            return new OperationResultContract(true, "");
        }
        
        /// <summary>
        /// Batch version of UnlockSingle: ids without a mission are ignored, all changes are saved
        /// in one range update, then each mission is notified in turn.
        /// </summary>
        public async Task<OperationResultContract> UnlockMany(ListIdsContract unlockMisisonContract, DateTime? dateModified = null)
        {
            var missions = await
                _missionRepository.GetMany(a => unlockMisisonContract.Ids.Contains(a.Id))
                    .ToListAsync();

            DateTime modified = dateModified ?? DateTime.UtcNow;

            foreach (var mission in missions)
            {
                // Each mission gets the shared timestamp, and synchronization is attempted before
                // the batch is saved.
                _missionLockingSubservice.SetMissionEntityUnlocked(mission, modified);
                await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);
            }

            await _missionRepository.UpdateRangeAsync(missions);
            
            foreach (var item in missions)
            {
                await _missionChangeClientNotifier.Notify(new MissionLockEvent()
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionIds = new List<Guid> { item.Id }
                });
                await _missionMarkerSubservice.SendMarkerUpdatedNotificationAsync(item);

                await _missionSynchronizationSubservice.PublishUnLockMissionEvent(item.Id, modified, item.SiteId);
                
                var missionHandler = _missionNotificationHandlerFactory();
                await missionHandler.Handle(new MissionNotification(item, MissionNotificationChangeType.UnLocked), CancellationToken.None);
            }
            
            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Soft delete: the mission is kept and only DeleteDate is set, using deleteDate or the
        /// current UTC time. A missing id returns success.
        /// </summary>
        public async Task<OperationResultContract> DeleteSingle(Guid id, DateTime? deleteDate = null)
        {
            Mission mission = await _missionRepository.GetSingleOrDefaultAsync(m => m.Id == id);
            
            if (mission is null)
            {
                return new OperationResultContract(true, "");
            }

            mission.DeleteDate = deleteDate ?? DateTime.UtcNow;
            // Update is synchronous here, unlike UpdateAsync in the lock and unlock paths.
            _missionRepository.Update(mission);
            await SendChangeRequestsToSimulationTemplate(new [] { mission });
            await NotifyClientMissionDeleted(mission);
            
            // DeleteDate was assigned just above, so .Value cannot be null at this point.
            await _missionSynchronizationSubservice.PublishDeleteMissionEvent(id, mission.SiteId, mission.DeleteDate.Value);
            await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);
            
            var missionHandler = _missionNotificationHandlerFactory();
            await missionHandler.Handle(new MissionNotification(mission, MissionNotificationChangeType.Deleted), CancellationToken.None);
            
            await _userSessionManager.RemoveOpenedMissionForUsers(id);
            
            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Every matched mission gets the same delete date, and it is also the date published in
        /// each delete event.
        /// </summary>
        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteMissionContract)
        {
            var missions = _missionRepository.GetMany(a => deleteMissionContract.Ids.Contains(a.Id));
            var deleteDate = DateTime.UtcNow;
            SetDeleteDate(missions, deleteDate);
            _missionRepository.UpdateRange(missions);
            await SendChangeRequestsToSimulationTemplate(missions);

            // Order for each mission: publish the delete event, notify the handler, remove it from
            // opened sessions, notify clients, then attempt synchronization.
            foreach (var mission in missions)
            {
                await _missionSynchronizationSubservice.PublishDeleteMissionEvent(mission.Id, mission.SiteId, deleteDate);
                var missionHandler = _missionNotificationHandlerFactory();
                await missionHandler.Handle(new MissionNotification(mission, MissionNotificationChangeType.Deleted), CancellationToken.None);
                await _userSessionManager.RemoveOpenedMissionForUsers(mission.Id);
                await NotifyClientMissionDeleted(mission);
                await _missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);
            }

            return new OperationResultContract(true, "");
        }
    }
}
