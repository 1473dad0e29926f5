/*
 * Builds resource lists for a mission, works out which roles a user session may use, sends
 * notifications when a mission is deleted, and applies synchronized global mission numbers. The
 * resource overloads turn an optional search contract into one combined expression predicate and
 * pass it, with the mission id, to the FMS resource subservice through GetResourcesFromMission.
 * That method maps the rows to DTOs, sorted by name, with timestamps converted to local time. Role
 * lookups draw active roles linked to the session's department station, and mobile users are
 * narrowed to roles they are personally assigned. Global number updates behave differently on a
 * master synchronization node than on any other node.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Contracts;
using Contracts.Import;
using CsvHelper;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Templates;
using DomainServices.Dto;
using DomainServices.Dto.Mission;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Missions;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Templates.Organogram;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService
    {
        /// <summary>
        /// Picks the UI share status of a mission for the current department. If the current
        /// department is the mission's main department, the result is
        /// CompletedHistoryForCollectiveMission when any share configuration exists and MainUnit
        /// otherwise. Failing that, a share configuration for the current department decides the
        /// status. Failing that, the result is Troop when the main department or any configured
        /// department is in the current department's subtree. Example: current D1, main D2, subtree
        /// {D1, D2}, no configuration for D1 gives Troop. Null means the department has no relation
        /// to the mission.
        /// </summary>
        private static EnumImageContract<MissionShareStatusForUIEnum> GetShareStatusForDepartment(Guid? currentDepartmentId, List<Guid> idsOfCurrentDepartmentWithItsChildren, Guid? missionMainDepartmentStationId, IEnumerable<MissionShareConfigurationDto> missionShareConfigurations)
        {
            if (missionMainDepartmentStationId.HasValue && currentDepartmentId.HasValue && (missionMainDepartmentStationId == currentDepartmentId))
            {
                // Any configuration at all counts here, even one that belongs to a different
                // department.
                bool shouldSkipForCompletedHistoryForCollectiveMission = missionShareConfigurations != null && missionShareConfigurations.Any();
                if (shouldSkipForCompletedHistoryForCollectiveMission)
                {
                    return new EnumImageContract<MissionShareStatusForUIEnum>(MissionShareStatusForUIEnum.CompletedHistoryForCollectiveMission);
                }

                else
                {
                    return new EnumImageContract<MissionShareStatusForUIEnum>(MissionShareStatusForUIEnum.MainUnit);
                }
            }

            // If several configurations share a department, the first one wins. A null
            // currentDepartmentId matches configurations whose DepartmentStationId is also null,
            // because lifted Guid? equality treats null == null as true.
            var missionShareConfiguration = missionShareConfigurations != null ? missionShareConfigurations.FirstOrDefault(d => d.DepartmentStationId == currentDepartmentId) : (null as MissionShareConfigurationDto);
            if (missionShareConfiguration != null)
            {
                // The helper combines full access and organogram area into a status, and its
                // result is cast numerically to the UI enum.
                return new EnumImageContract<MissionShareStatusForUIEnum>((MissionShareStatusForUIEnum)MissionShareStatusEnumHelper.GetShareStatus(missionShareConfiguration.HasFullAccess, missionShareConfiguration.OrganogramAreaId));
            }

            else if ((missionMainDepartmentStationId.HasValue && idsOfCurrentDepartmentWithItsChildren.Contains(missionMainDepartmentStationId.Value)) || (missionShareConfigurations != null && missionShareConfigurations.Any(d => d.DepartmentStationId.HasValue && idsOfCurrentDepartmentWithItsChildren.Contains(d.DepartmentStationId.Value))))
            {
                return new EnumImageContract<MissionShareStatusForUIEnum>(MissionShareStatusForUIEnum.Troop);
            }

            return null;
        }

        /// <summary>
        /// Get the resource list that participates in a mission
        /// </summary>
        /// <param name="missionId">The mission identifier.</param>
        /// <returns>The resource list.</returns>
        public async Task<IList<MissionRelatedResourceDto>> GetResourcesFromMission(Guid missionId, bool isMultiMission, Expression<Func<MissionResource, bool>> predicate = null)
        {
            // GetResourcesFromMission forwards the optional predicate unchanged to the subservice,
            // together with the mission id and the multi-mission flag.
            var getResourcesFMSSearchContract = new GetResourcesFMSSearchContract
            {
                MissionId = missionId,
                IsMultiMission = isMultiMission
            };
            var foundResources = await _resourceFmsSubservice.GetResourcesFMS(getResourcesFMSSearchContract, predicate);

            // A null result from the subservice becomes a null list here, not an empty one.
            // StartDate and the FMS status timestamps stay null when they have no value, and a
            // missing FMS status gives a null FMS contract.
            var resources = foundResources?.OrderBy(x => x.Name).Select(x => new MissionRelatedResourceDto
            {
                Id = x.MissionResourceId,
                ResourceId = x.ResourceId,
                MissionId = x.MissionId,
                StartDate = x.StartDate?.ToLocalTime(),
                YearId = x.YearId,
                FMS = x.FMSResourceStatus == null ? null : new FMSResourceStatusResourceContract(x.FMSResourceStatus.Value),
                Name = x.Name,
                Staff = x.Staff,
                FMSStatusAlarmed = x.FMSStatusAlarmed?.ToLocalTime(),
                FMSStatusMarch = x.FMSStatusMarch?.ToLocalTime(),
                FMSStatusArrived = x.FMSStatusArrived?.ToLocalTime(),
                FMSStatusFinished = x.FMSStatusFinished?.ToLocalTime(),
                FMSStatusStation = x.FMSStatusStation?.ToLocalTime(),
                IsParentMission = x.IsParentMission,
                ResourceWorkingStatusEnum = x.ResourceWorkingStatus,
                ResourceMissionStatusEnum = x.ResourceMissionStatusEnum,
                HasFmsHistory = x.HasFmsHistory,
                MissionDispatchNumber = x.MissionDispatchNumber
            }).ToList();

            return resources;
        }

        /// <summary>
        /// Unfiltered overload: it passes no predicate.
        /// </summary>
        public async Task<IList<MissionRelatedResourceDto>> GetRelatedResources(Guid missionId, bool isMultiMission = true)
        {
            return await GetResourcesFromMission(missionId, isMultiMission);
        }

        /// <summary>
        /// Starts from an always-true predicate, and each filter that is set narrows it further
        /// with And. Filters that are left unset add no condition.
        /// </summary>
        public async Task<IList<MissionRelatedResourceDto>> GetRelatedResources(GetResourceSearchContract resourceFilterContract, bool isMultiMission = true)
        {
            Expression<Func<MissionResource, bool>> predicate = x => true;

            // Matches the search text without regard to case against name, radio call, department
            // name, station or abbreviation; any one match is enough.
            if (!string.IsNullOrEmpty(resourceFilterContract.SearchText))
                predicate = predicate.And(r => r.Name.ToLower().Contains(resourceFilterContract.SearchText.ToLower()) ||
                                            r.RadioCall.ToLower().Contains(resourceFilterContract.SearchText.ToLower()) ||
                                            r.Resource.Department.Name.ToLower().Contains(resourceFilterContract.SearchText.ToLower()) ||
                                            r.Resource.Station.ToLower().Contains(resourceFilterContract.SearchText.ToLower()) ||
                                            r.Resource.Abbreviation.ToLower().Contains(resourceFilterContract.SearchText.ToLower()));

            // Keeps resources tied to at least one mission equipment whose equipment id is in the
            // requested list. An empty list skips this filter.
            if (resourceFilterContract.EquipmentIds?.Any() == true)
                predicate = predicate.And(r => r.MissionEquipmentResources != null && r.MissionEquipmentResources.Any(se =>
                    se.MissionEquipment.Equipment != null && se.MissionEquipment.Equipment != null &&
                    resourceFilterContract.EquipmentIds.Contains(se.MissionEquipment.Equipment.Id)));

            if (resourceFilterContract.OwnResourcesOnly)
                predicate = predicate.And(r => r.Resource.IsOwnResource);

            // OwnDepartmentOnly has no effect unless DepartmentId is also set. The contract's own
            // IsMultiMission decides whether a resource's multi-mission department also counts.
            // The method's isMultiMission parameter is only passed on to the subservice.
            if (resourceFilterContract.OwnDepartmentOnly && resourceFilterContract.DepartmentId.HasValue)
            {
                if (resourceFilterContract.IsMultiMission)
                    predicate = predicate.And(r => r.Resource.DepartmentId == resourceFilterContract.DepartmentId.Value || r.Resource.MultiMissionDepartmentId == resourceFilterContract.DepartmentId.Value);
                else
                    predicate = predicate.And(r => r.Resource.DepartmentId == resourceFilterContract.DepartmentId.Value);
            }

            // A non-null but empty list adds a condition that no row can meet, so nothing is
            // returned; the same holds for FMSStatuses below.
            if (resourceFilterContract.MissionIdsToInclude != null)
                predicate = predicate.And(x => resourceFilterContract.MissionIdsToInclude.Contains(x.MissionId));

            // Rows without an in-mission FMS status are excluded once this filter is set.
            if (resourceFilterContract.FMSStatuses != null)
                predicate = predicate.And(x => x.InMissionFMSStatusEnum.HasValue && resourceFilterContract.FMSStatuses.Contains(x.InMissionFMSStatusEnum.Value));

            // The mission is taken from the contract's MissionId.
            return await GetResourcesFromMission(resourceFilterContract.MissionId, isMultiMission, predicate);
        }

        /// <summary>
        /// Reads the user's session and returns its user type, administrator subtype, and the ids
        /// of the missions opened in that session.
        /// </summary>
        private async Task<MissionIdsForUserDto> GetMissionIdsForUser(Guid userId)
        {
            var userSession = await _userSessionManager.FindUserSession(userId);
            return new MissionIdsForUserDto()
            {
                UserType = userSession.UserType,
                AdministratorUserSubtype = userSession.AdministratorUserSubtype,
                Ids = userSession.OpenedMissions.Select(x => x.MissionId).ToList()
            };
        }

        /// <summary>
        /// Sets DeleteDate on every mission the query yields; passing null clears it. The values
        /// are only assigned to the entities here, and nothing in this method saves them.
        /// </summary>
        private void SetDeleteDate(IQueryable<Mission> missions, DateTime? deleteDate)
        {
            foreach (var missionToRemove in missions)
            {
                missionToRemove.DeleteDate = deleteDate;
            }
        }


        /// <summary>
        /// Three cases. With a resource id, and with only a department station id, plain users get
        /// every active role linked to the session's department station. Mobile users get only
        /// those linked roles that they are also assigned through user resource roles (first case)
        /// or user roles (second case). With neither id, mobile users get all their active assigned
        /// roles and everyone else gets every active role. Active means not deleted and not
        /// deactivated.
        /// </summary>
        public async Task<IList<Role>> GetAllowedRoles(UserSessionContract userSession)
        {
            if (userSession.ResourceId.HasValue)
            {
                // The queries are materialized with ToListAsync inside the using block, so they
                // run before the shared data context scope is disposed. The first case reads
                // DepartmentStationId.Value, so it expects that id to be set whenever ResourceId
                // is.
                using (_dataContextProvider.CreateSharedDataContextScope())
                {
                    var rolesInDepartment = _roleDepartmentStationRepository.GetMany(r => r.DepartmentStationId == userSession.DepartmentStationId.Value, "Role").Select(c => c.Role).Where(r => r.DeleteDate == null && !r.Deactivated);

                    return userSession.UserType switch
                    {
                        TypeOfUserEnum.User => await rolesInDepartment.ToListAsync(),
                        TypeOfUserEnum.Mobile => await _userResourceRoles.GetMany(x => x.UserId == userSession.UserId && x.Role.DeleteDate == null && !x.Role.Deactivated).Select(x => x.Role).Intersect(rolesInDepartment).ToListAsync(),
                        _ => await rolesInDepartment.ToListAsync()
                    };
                }
            }

            else if (userSession.DepartmentStationId.HasValue)
            {
                using (_dataContextProvider.CreateSharedDataContextScope())
                {
                    // The role query is the same as in the first case; only the mobile assignment
                    // source differs.
                    var rolesInDepartment = _roleDepartmentStationRepository.GetMany(r => r.DepartmentStationId == userSession.DepartmentStationId.Value, "Role").Select(c => c.Role).Where(r => r.DeleteDate == null && !r.Deactivated);

                    return userSession.UserType switch
                    {
                        TypeOfUserEnum.User => await rolesInDepartment.ToListAsync(),
                        TypeOfUserEnum.Mobile => await _userRoleRepository.GetMany(x => x.UserId == userSession.UserId && x.Role.DeleteDate == null && !x.Role.Deactivated).Select(x => x.Role).Intersect(rolesInDepartment).ToListAsync(),
                        _ => await rolesInDepartment.ToListAsync()
                    };
                }
            }
            else
            {
                // Without a department station there is nothing to intersect with, so the role
                // lists are returned unfiltered by department.
                return userSession.UserType switch
                {
                    TypeOfUserEnum.Mobile => await _userRoleRepository.GetMany(x => x.UserId == userSession.UserId && x.Role.DeleteDate == null && !x.Role.Deactivated).Select(x => x.Role).ToListAsync(),
                    _ => await _roleRepository.GetMany(x => x.DeleteDate == null && !x.Deactivated).ToListAsync()
                };
            }
        }

        /// <summary>
        /// Sends a delete event that carries only this mission's id, then sends the marker deletion
        /// notification. The two are awaited one after the other in that order.
        /// </summary>
        private async Task NotifyClientMissionDeleted(Mission mission)
        {
            var deleteEvent = new MissionChangeEvent()
            {
                ActionType = ActionTypeEnum.Delete,
                MissionIds = new List<Guid>() { mission.Id }
            };
            await NotifyClient(mission, deleteEvent);

            await _missionMarkerSubservice.SendMarkerDeletedNotificationAsync(mission);
        }

        /// <summary>
        /// Missions of the Els category go to their own notifier, and every other category goes to
        /// the general mission notifier.
        /// </summary>
        private async Task NotifyClient(Mission mission, MissionChangeEvent deleteEvent)
        {
            if (mission.MissionCategory != MissionCategoryEnum.Els)
            {
                await _missionChangeClientNotifier.Notify(deleteEvent);
            }

            else
            {
                await _elsMissionChangeClientNotifier.Notify(deleteEvent);
            }
        }

        public async Task<bool> CheckIfMissionExist(Guid id)
        {
            return await _missionRepository.AnyAsync(a => a.Id == id);
        }

        /// <summary>
        /// On the master node, GlobalYearId is calculated only if it is still missing, from the
        /// start date, the category and the incoming number, and an existing value is kept. The
        /// stored value is then published in every case. Example: a master holding 42 that receives
        /// 57 keeps 42 and publishes 42. Any other node overwrites both YearId and GlobalYearId
        /// with the number it receives.
        /// </summary>
        public async Task<OperationResultContract> UpdateGlobalMissionNumber(Guid id, UpdateMissionGlobalNumberSynchronizationContract updateMissionGlobalNumberSynchronizationContract)
        {
            var currentEntity = await _missionRepository.GetSingleAsync(a => a.Id == id);

            if (_synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                if (currentEntity.GlobalYearId == null)
                {
                    currentEntity.GlobalYearId = await _missionYearCalculator.CalculateMissionYearId(currentEntity.StartDate, currentEntity.MissionCategory, updateMissionGlobalNumberSynchronizationContract.UpdatedGlobalNumber);

                    _missionRepository.Update(currentEntity);
                }

                // GlobalYearId is read with .Value; at this point it has either just been
                // calculated or was already set.
                var updateMissionYearIdSynchronizationContract = new UpdateMissionGlobalNumberSynchronizationContract() { UpdatedGlobalNumber = currentEntity.GlobalYearId.Value };

                await _missionSynchronizationSubservice.PublishUpdateMissionGlobalNumberEvent(updateMissionYearIdSynchronizationContract, currentEntity.Id, currentEntity.SiteId);
            }
            else
            {
                currentEntity.YearId = updateMissionGlobalNumberSynchronizationContract.UpdatedGlobalNumber;
                currentEntity.GlobalYearId = updateMissionGlobalNumberSynchronizationContract.UpdatedGlobalNumber;
                await _missionRepository.UpdateAsync(currentEntity);
            }

            return new OperationResultContract();
        }

        /// <summary>
        /// Delegates marking the organogram template as used by the mission, then returns an empty
        /// success result.
        /// </summary>
        public async Task<OperationResultContract> AddOrganogramTemplateMission(AddOrganogramTemplateMissionContract addOrganogramTemplateMissionContract)
        {
            await _organogramTemplateMissionSubservice.MarkTemplateAsUsedInMission(addOrganogramTemplateMissionContract);
            return new OperationResultContract();
        }

        public async Task<bool> CheckIfOrganogramTemplateMissionExists(Guid addOrganogramTemplateMissionId)
        {
            return await _organogramTemplateMissionSubservice.CheckIfOrganogramTemplateMissionExists(addOrganogramTemplateMissionId);
        }
    }
}
