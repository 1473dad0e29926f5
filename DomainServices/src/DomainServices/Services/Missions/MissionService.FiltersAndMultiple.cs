/*
 * Supplies the option lists for the mission list filters and the multiple-mission form, and
 * handles several mission operations: adding a mission through the multiple form, moving a mission
 * to the current user's department, reselecting roles, exporting missions and choosing a mission
 * to reopen automatically. The two filter builders read distinct column values through
 * GetDistinctValues and combine them with license-based and enum-based lists; the admin check
 * decides which state labels they offer. AddMultiple fills identity fields from a synchronization
 * contract when one is given and from the current session otherwise. It then hands the mission to
 * the mission subservice and assigns its global number and map while synchronization events are
 * suspended, and only after that scope closes does it attempt synchronization.
 */
using Common;
using Common.Constants;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using Common.Logging;
using Contracts.Import;
using MediatR;
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DomainModel.Helpers;
using Licensing.Helpers;
using Enums;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService, IExportableEntityService<MissionFormImportInputContract>, IImportableEntityService<MissionFormImportInputContract>, IUniqueEntityService, IAddableEntityService<MissionFormImportInputContract>, IEditableEntityService<MissionFormImportInputContract>
    {
       
        /// <summary>
        /// Reads every alarm keyword and drops SpecialOperation keywords unless
        /// enableSpecialOperations is true; the filter is part of the repository query. Each
        /// keyword becomes a contract, and a NotSet type gets a null flattened value instead of
        /// being mapped.
        /// </summary>
        private async Task<List<AlarmKeywordContract>> GetAlarmKeywords(bool enableSpecialOperations)
        {
            var alarmKeywords = await _alarmKeywordRepository.GetAll().Where(a => enableSpecialOperations || a.MissionType != MissionTypeEnum.SpecialOperation).ToListAsync();
            var result = alarmKeywords.Select(a => new AlarmKeywordContract
            {
                Id = a.Id,
                Name = a.Name,
                Keyword = a.Keyword,
                MissionType = a.MissionType,
                MissionCategoryAndType = a.MissionType != MissionTypeEnum.NotSet ? getCategoryAndTypeFlattened(a.MissionType) : null,
                IsLifeInDanger = a.IsLifeInDanger
            }).ToList();
            return result;
        }

        /// <summary>
        /// Maps a mission type one-to-one to its flattened category-and-type value, for example
        /// Hazmat gives Mission_Hazmat. GetAlarmKeywords never passes NotSet here, so the default
        /// branch only serves other callers and any types added later.
        /// </summary>
        public MissionCategoryAndTypeFlattened getCategoryAndTypeFlattened(MissionTypeEnum typeEnum)
        {
            switch (typeEnum)
            {
                case MissionTypeEnum.Standard:
                    return MissionCategoryAndTypeFlattened.Mission_Standard;
                case MissionTypeEnum.SpecialOperation:
                    return MissionCategoryAndTypeFlattened.Mission_SpecialOperation;
                case MissionTypeEnum.Fire:
                    return MissionCategoryAndTypeFlattened.Mission_Fire;
                case MissionTypeEnum.Hazmat:
                    return MissionCategoryAndTypeFlattened.Mission_Hazmat;
                case MissionTypeEnum.EMS:
                    return MissionCategoryAndTypeFlattened.Mission_EMS;
                case MissionTypeEnum.Other:
                    return MissionCategoryAndTypeFlattened.Mission_Other;
                case MissionTypeEnum.Technical:
                    return MissionCategoryAndTypeFlattened.Mission_Technical;
                case MissionTypeEnum.Import:
                    return MissionCategoryAndTypeFlattened.Mission_Import;
                case MissionTypeEnum.Training:
                    return MissionCategoryAndTypeFlattened.Mission_Training;
                // Types not listed map to Mission_Standard.
                default:
                    return MissionCategoryAndTypeFlattened.Mission_Standard;
            }
        }

        /// <summary>
        /// Builds the Els list filters from two distinct-value queries plus the license; it differs
        /// from GetFilters in passing true to the Els type helper, offering only Els categories and
        /// states, and expanding the Els category.
        /// </summary>
        public async Task<GetElsMissionListFiltersContract> GetElsFilters()
        {
            // Keyword and definition filters list only distinct non-empty values from
            // Els missions.
            List<string> keywords = await GetDistinctValues(x => x.AlarmKeyword, x => !string.IsNullOrEmpty(x.AlarmKeyword) && x.MissionCategory == MissionCategoryEnum.Els);
            List<string> definitions = await GetDistinctValues(x => x.AlarmDefinition, x => !string.IsNullOrEmpty(x.AlarmDefinition) && x.MissionCategory == MissionCategoryEnum.Els);
            // The license decides which Els mission types appear in the filter.
            Licensing.License license = await _licenseManager.GetLicense();
            return new GetElsMissionListFiltersContract
            {
                AlarmKeyword = keywords,
                MissionTypes = EnumHelper.GetEnumContractList(MissionTypeEnumHelper.GetMissionTypesForFilter()),
                ElsMissionTypes = Licensing.Helpers.ElsMissionTypeEnumHelper.GetElsMissionTypesForFilter(license, true),
                MissionCategories = EnumHelper.GetEnumContractList(MissionCategoryEnumHelper.GetElsCategories()),
                MissionState = MissionStateLabelHelper.GetElsStates(IsCurrentUserAdmin()),
                MultiMissionState = EnumHelper.GetEnumContractList(MissionStateEnumHelper.AllMissionStatesMultiMissionList),
                AlarmDefinition = definitions,
                ExpandedCategory = MissionCategoryEnum.Els
            };
        }

        #region Import

        /// <summary>
        /// Runs in two modes. With entityIds null it returns only the id and a "year - YearId"
        /// label for each non-deleted mission, so a start year Y and YearId 17 give "Y - 17". With
        /// ids given it returns full references with mission events and resolved dependencies.
        /// </summary>
        public async Task<IList<MissionFormImportInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            Expression<Func<Mission, bool>> predicate = m => m.DeleteDate == null;

            // The id restriction and the Training exclusion apply only for a non-empty list. An
            // empty but non-null list leaves just the not-deleted filter while still taking the
            // full-reference branch below, so it exports every non-deleted mission, Training ones
            // included.
            if (entityIds != null && entityIds.Any())
            {
                predicate = predicate.And(s => entityIds.Contains(s.Id) && s.MissionType != MissionTypeEnum.Training);
            }

            // The related collections and areas are loaded together with each mission, so they are
            // already present on the entities passed to GetMissionEvents in the full-reference
            // branch.
            var query = _missionRepository
                .GetMany(predicate, "OrganogramAreas", "District")
                .Include(m => m.MissionEnforcementInformation)
                .Include(m => m.ElsMissionTakeOverHistories)
                .Include(m => m.MissionShareConfigurations);

            // Only a null list takes the lightweight projection; the projection runs in the query,
            // so the includes do not add work here.
            if (entityIds == null)
            {
                return await query.Select(m =>
                    new MissionFormImportInputContract()
                    {
                        Id = m.Id,
                        GlobaYearId = string.Format("{0} - {1}", m.StartDate.Year, m.YearId),
                    }).ToListAsync();
            }

            var missions = new List<MissionFormImportInputContract>();
            // Each mission is loaded in full. GetMissionEvents fills dependenciesReference with
            // ids grouped by resolve type, and GetDictionary turns each group into an id-to-string
            // map stored on the reference.
            foreach (var entity in await query.Select(m => m).ToListAsync())
            {
                var reference = new MissionFormImportInputContract()
                {
                    Id = entity.Id,
                    GlobaYearId = ""
                };

                var dependenciesReference =
                    new Dictionary<ResolveTypeEnum, List<Guid>>();
                reference.MissionEvents = await GetMissionEvents(entity, dependenciesReference);

                var kv = new Dictionary<ResolveTypeEnum, Dictionary<Guid, string>>();
                // Keys of dependenciesReference are unique, so each resolve type ends up in kv
                // exactly once, holding whatever GetDictionary returned for it.
                foreach (var keyValuePair in dependenciesReference)
                {
                    if (!kv.ContainsKey(keyValuePair.Key))
                        kv.Add(keyValuePair.Key, new Dictionary<Guid, string>());
                    kv[keyValuePair.Key] = GetDictionary(keyValuePair);
                }

                reference.DependenciesReference = kv;
                missions.Add(reference);
            }

            return missions;
        }

        #endregion

        /// <summary>
        /// Builds the non-Els list filters; the category list depends on whether the license
        /// enables training simulation, and DepartmentStations starts as an empty list.
        /// </summary>
        public async Task<GetMissionListFiltersContract> GetFilters()
        {
            // Els missions are kept out of the keyword and definition choices.
            var alarmKeywords = await GetDistinctValues<string>(x => x.AlarmKeyword,
                x => !string.IsNullOrEmpty(x.AlarmKeyword) && x.MissionCategory != MissionCategoryEnum.Els);
            var alarmDefinitions = await GetDistinctValues<string>(x => x.AlarmDefinition,
                x => !string.IsNullOrEmpty(x.AlarmDefinition) && x.MissionCategory != MissionCategoryEnum.Els);
            // Creator names come from the creator user of every mission with a non-empty creator
            // id, reduced to distinct names by the query.
            var creators = await GetDistinctValues<string>(x => x.CreatorUser.Name,
                x => x.CreatorUserId != Guid.Empty);
            var license = await _licenseManager.GetLicense();

            var filter = new GetMissionListFiltersContract
            {
                AlarmKeyword = alarmKeywords,
                MissionTypes = EnumHelper.GetEnumContractList<MissionTypeEnum>(MissionTypeEnumHelper.GetMissionTypesForFilter()),
                ElsMissionTypes = ElsMissionTypeEnumHelper.GetElsMissionTypesForFilter(license, false),
                MissionCategories = EnumHelper.GetEnumContractList<MissionCategoryEnum>(
                    MissionCategoryEnumHelper.GetMissionCategories(license.Features.TrainingSimulationEnabled)),
                MissionState = MissionStateLabelHelper.GetMissionStates(IsCurrentUserAdmin()),
                MultiMissionState = EnumHelper.GetEnumContractList<MissionStateEnum>(MissionStateEnumHelper.AllMissionStatesMultiMissionList),
                AlarmDefinition = alarmDefinitions,
                Creator = creators,
                ExpandedCategory = MissionCategoryEnum.Mission,
                DepartmentStations = new List<Guid>()
            };

            return filter;
        }

        /// <summary>
        /// Makes the current user's department both creator and main department of the mission,
        /// then refreshes synchronization settings and maps, publishes an update event and sends an
        /// Updated notification. A missing mission is logged and still reported as success.
        /// </summary>
        public async Task<OperationResultContract> AssignMissionToCurrentUserDepartment(Guid missionId, DateTime? dateModified = null)
        {
            var mission = await _missionRepository.GetSingleOrDefaultAsync(a => a.Id == missionId);
            if (mission != null)
            {
                // The same timestamp is written to DateModified and sent with the update event, so
                // both carry one value.
                var modified = dateModified ?? DateTime.UtcNow;
                var currentUserSession = await _userSessionManager.GetCurrentUserSession();
                if (!currentUserSession.DepartmentStationId.HasValue)
                {
                    throw new ObjectNotFoundException($"User with id {currentUserSession.UserId} is not assigned to any department");
                }

                // A mission with no creator department, or one already owned by the user's
                // department, passes; one owned by another department throws. For example creator
                // department A with user department B fails, while A with A is rewritten
                // unchanged.
                if (mission.CreatorDepartmentId.HasValue && mission.CreatorDepartmentId.Value != currentUserSession.DepartmentStationId.Value)
                {
                    throw new ArgumentException("Cannot change mission's creator department");
                }

                mission.CreatorDepartmentId = currentUserSession.DepartmentStationId.Value;
                mission.MainDepartmentStationId = currentUserSession.DepartmentStationId.Value;
                mission.DateModified = modified;

                // The mission is saved before the follow-up calls, which receive only the id and
                // work from what is stored.
                await _missionRepository.UpdateAsync(mission);

                await _synchronizationMissionManagementService.RefreshMissionSynchronizationSettings(missionId);
                await _missionMapSubservice.AssignMissionMapsToMissionDepartment(missionId);

                await _missionSynchronizationSubservice.PublishUpdateDepartmentMissionEvent(missionId, modified, mission.SiteId);
                // A new handler comes from the factory on each call; the notification carries the
                // updated entity and an empty string.
                var missionHandler = _missionNotificationHandlerFactory();
                await missionHandler.Handle(new DomainServices.Notifications.Grpc.MissionNotification(mission, DomainServices.Notifications.Grpc.MissionNotificationChangeType.Updated, string.Empty),
                    CancellationToken.None);

                return new OperationResultContract(true, string.Empty);
            }
            else
            {
                // This branch returns the same success result as a real assignment, so callers
                // cannot tell the two outcomes apart from the result.
                _logger.Info("Missoin Not Shared with Current Client");
                return new OperationResultContract(true, string.Empty);
            }
        }

        /// <summary>
        /// Reopens an already open mission with a new role selection by calling Open. A mission not
        /// open in the session, or a failed Open, raises ForbiddenOperationException, so any
        /// returned result has Success true.
        /// </summary>
        public async Task<OpenMissionResultContract> ReselectRoles(ReselectRolesContract reselectRolesContract)
        {
            var userSessionContract = await _userSessionManager.GetCurrentUserSession();
            if (!userSessionContract.IsMissionOpen(reselectRolesContract.MissionId))
            {
                throw new ForbiddenOperationException();
            }

            OpenMissionResultContract openMissionResult = await Open(new OpenMissionContract
            {
                MissionId = reselectRolesContract.MissionId,
                RolesIds = reselectRolesContract.RolesIds,
                RolesIdsToTakeover = reselectRolesContract.RolesIdsToTakeover
            });

            if (!openMissionResult.Success)
            {
                throw new ForbiddenOperationException();
            }

            return openMissionResult;
        }

        /// <summary>
        /// Creates a mission from the multiple-mission form; the site's ResourceMaxMissionTime is
        /// passed to ToEntity when the entity is built.
        /// </summary>
        public async Task<AddOperationResultContract> AddMultiple(AddEditMultipleMissionContract addEditMissionContract, AddMultipleMissionSynchronizationContract synchronizationContract = null)
        {
            int resourceMaxMissionTime = await _siteSettingsProvider.GetValueAsync(x => x.ResourceMaxMissionTime);
            Mission mission = addEditMissionContract.ToEntity(resourceMaxMissionTime);
            var securityCtx = _securityContextProvider.Get();
            // Synchronized missions keep the year number sent with them; local ones get a new
            // Mission year id for the current UTC time. GlobalYearId mirrors YearId in both
            // cases.
            mission.YearId = synchronizationContract?.MissionInfo?.GlobalYearId ?? await _missionYearCalculator.CalculateMissionYearId(DateTime.UtcNow, MissionCategoryEnum.Mission, 0);
            mission.GlobalYearId = mission.YearId;
            // Id, creator and creation date each fall back separately: a value from the
            // synchronization info wins, otherwise a new Guid, the session user and the current
            // UTC time are used.
            mission.Id = synchronizationContract?.MissionInfo?.Id ?? Guid.NewGuid();
            mission.CreatorUserId = synchronizationContract?.MissionInfo?.CreatorUserId ?? securityCtx.UserId;
            mission.DateCreated = synchronizationContract?.MissionInfo?.DateCreated ?? DateTime.UtcNow;
            // The category is forced to Mission after ToEntity, so the Mission check below
            // always holds for missions created here.
            mission.MissionCategory = MissionCategoryEnum.Mission;
            // When synchronization info exists, its MainDepartmentId is used as is, even if the
            // session has a department; the session department is used only without that info.
            mission.MainDepartmentStationId = synchronizationContract?.MissionInfo != null ? synchronizationContract.MissionInfo.MainDepartmentId : securityCtx.DepartmentStationId;
            // GeoLocation takes longitude before latitude, matching the argument order here.
            mission.SetMapPosition(new GeoLocation(addEditMissionContract.MapLongitude, addEditMissionContract.MapLatitude, addEditMissionContract.MapAddress));
            // AddNewMission returns the saved mission data, including the created map and basemap
            // fields that the map step below may replace.
            var missionData = await _missionSubservice.AddNewMission(mission, synchronizationContract);
            // While this scope is open, synchronization event emission is suspended; disposing it
            // at the end of the block restores emission before
            // SynchronizeMultipleMissionIfPossible runs.
            using (_missionSynchronizationSubservice.BeginSynchronizationSuspendedEventEmittingScope())
            {
                await _missionSynchronizationSubservice.AssignMissionGlobalNumber(mission);
                if (mission.MissionCategory == MissionCategoryEnum.Mission)
                {
                    var missionCreatedMapData = await _missionMapSubservice.AutoGenerateOnlineMapWhenNeeded(missionData.Id, missionData.CreatedMapId, missionData.CreatedMapDateCreated, missionData.CreatedBasemapId, false);
                    // When no map is generated the values from AddNewMission are kept.
                    if (missionCreatedMapData != null)
                    {
                        missionData.CreatedMapId = missionCreatedMapData.MapId;
                        missionData.CreatedMapDateCreated = missionCreatedMapData.DateCreated;
                        missionData.CreatedBasemapId = missionCreatedMapData.BasemapId;
                    }
                }
            }

            // Synchronization runs with the final mission data, including any map generated above.
            await _missionSynchronizationSubservice.SynchronizeMultipleMissionIfPossible(addEditMissionContract, missionData);
            return new AddOperationResultContract(missionData.Id, true, string.Empty);
        }

        /// <summary>
        /// Returns the mission and role to open automatically, or null. Both the site setting and
        /// the user's TryOpenLastMission flag must be true; the flag is cleared first, so a single
        /// attempt follows each time it is set. Templates, simulations and Training missions are
        /// never reopened.
        /// </summary>
        private async Task<MissionToAutoOpenContract> GetMissionToAutoOpen(List<GetMissionListContract> missions)
        {

            //test iba, ci je sesia prvy krat inicializovana na daneho klienta ale v settingoch je nastaveny openLastMission, otvori ako posledny
            var openLastMission = await _siteSettingsProvider.GetValueAsync(x => x.OpenLastMissionSetting);
            if (openLastMission == true)
            {
                openLastMission = await _userSettingsProvider.GetValueAsync(x => x.TryOpenLastMission);
            }

            if (openLastMission == true)
            {
                // The flag is cleared before any lookup, so every later return path, null ones
                // included, leaves it false.
                await _userSettingsService.SetUserSetting(x => x.TryOpenLastMission, false);
                Guid? missionId =
                    await _userSettingsProvider.GetValueAsync(x => x.LastMissionId);

                if (missionId.HasValue)
                {
                    Mission mission = await _missionRepository.GetMany(o => o.Id == missionId).FirstOrDefaultAsync();
                    if (mission == null || mission.MissionCategory == MissionCategoryEnum.Simulation || mission.MissionCategory == MissionCategoryEnum.MissionTemplate || mission.MissionCategory == MissionCategoryEnum.SimulationTemplate || mission.MissionCategory == MissionCategoryEnum.OrganogramTemplate || mission.MissionType == MissionTypeEnum.Training)
                    {
                        return null;
                    }

                    // Here the mission exists, so this branch handles an inactive last mission by
                    // falling back to the newest active mission in the given list, sorted by start
                    // year and then YearId. For example active missions (Y, 5) and (Y, 9) give the
                    // one with YearId 9.
                    if (mission == null || !mission.IsActive.GetValueOrDefault())
                    {
                        GetMissionListContract lastActiveMission = missions.Where(o => o.StateLabel.Value == MissionStateLabelEnum.Active)
                            .OrderByDescending(o => o.StartDate.Year).ThenByDescending(o => o.YearId).FirstOrDefault();
                        
                        if (lastActiveMission == null || lastActiveMission.MissionCategory == MissionCategoryEnum.Simulation || lastActiveMission.MissionType.Value == MissionTypeEnum.Training)
                        {
                            return null;
                        }

                        missionId = lastActiveMission.Id;
                    }

                    // The chosen mission is returned only if CanOpenMission allows it; the role is
                    // the first main role that no logged user holds in the selected mission, or
                    // null.
                    if (missionId.HasValue && (await CanOpenMission((Guid)missionId)).CanOpen)
                    {
                        return new MissionToAutoOpenContract
                        {
                            MissionId = missionId,
                            RoleId = (await GetActiveRoleListForMission((Guid)missionId)).FirstOrDefault(r => r.IsMain && !r.IsAnyLoggedUserInSelectedMission)?.Id
                        };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gathers the data for the multiple-mission form. The keyword, detail and priority lookups
        /// are started before being awaited one by one in the initializer, and the
        /// special-operations permission limits both the keywords and the creatable types.
        /// </summary>
        public async Task<GetMultipleMissionFormContract> GetMultipleForm()
        {
            var userSession = await _userSessionManager.GetCurrentUserSession();
            var enableSpecialOperations = await _missionSubservice.CheckDepartmentPermissions(MissionTypeEnum.SpecialOperation, userSession.DepartmentStationId);

            var alarmKeywords = GetAlarmKeywords(enableSpecialOperations);
            var alarmDetails = GetAlarmDetails();
            var missionPriorities = _missionPriorityRepository.GetAll().Select(p => new MissionPriorityContract(p)).ToListAsync();



            var result = new GetMultipleMissionFormContract
            {
                AlarmDetails = await alarmDetails,
                AlarmKeywords = await alarmKeywords,
                MissionPriorities = await missionPriorities,
                MissionCategoryTypeList = MissionCategoryAndTypeHelper.GetTypesAvailableForCreatingMission(enableSpecialOperations)
            };

            return result;
        }



        /// <summary>
        /// A user counts as admin when the user type is Administrator or when the type together
        /// with the administrator subtype identifies a main, system or synchronization
        /// administrator.
        /// </summary>
        private bool IsCurrentUserAdmin()
        {
            var securityCtx = _securityContextProvider.Get();
            if (securityCtx.TypeOfUser != TypeOfUserEnum.Administrator && !securityCtx.TypeOfUser.IsMainAdministrator(securityCtx.AdministratorUserSubtype) &&
                !securityCtx.TypeOfUser.IsSystemAdministrator(securityCtx.AdministratorUserSubtype) && !securityCtx.TypeOfUser.IsSynchronizationAdministrator(securityCtx.AdministratorUserSubtype))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Turns a failed admin check into ForbiddenOperationException for operations restricted to
        /// administrators.
        /// </summary>
        private void ValidateIsAdmin()
        {
            if (!IsCurrentUserAdmin())
            {
                throw new ForbiddenOperationException();
            }
        }


        /// <summary>
        /// Filters, projects and removes duplicates in a single repository query; the query sets no
        /// order, so the list comes back in whatever order the store produces.
        /// </summary>
        private async Task<List<T>> GetDistinctValues<T>(Expression<Func<Mission, T>> selector, Expression<Func<Mission, bool>> filterExpression)
        {
            return await _missionRepository.GetAll().Where(filterExpression).Select(selector).Distinct().ToListAsync();
        }
        
        /// <summary>
        /// Reorders the list only when the requested sort column is ShareStatus, using the nullable
        /// status value, so entries without a status come first in ascending order and last in
        /// descending order. Any other column returns the sequence unchanged and not materialized.
        /// </summary>
        private IEnumerable<GetMissionListDto> SortByShareStatus(GetMissionSearchContract missionSearchContract, IEnumerable<GetMissionListDto> missionList)
        {
            if (missionSearchContract.SortColumn == MissionFilterSortColumn.ShareStatus)
            {
                return missionSearchContract.SortDirection == ListSortDirection.Ascending ? missionList.OrderBy(x => x.ShareStatus?.Value).ToList() : missionList.OrderByDescending(x => x.ShareStatus?.Value).ToList();
            }
            return missionList;
        }
    }
}
