/*
 * Builds one page of the mission list for the current user, with the total match count and a
 * mission to auto-open. GetList reads the security context and user session, then gets a filtered
 * query from the query-contract creator and querying service. In ELS mode it can narrow that query
 * by resource assignment, and in multi-mission mode it keeps top-level missions plus orphaned
 * children. The resulting query is sorted and handed to LoadMissionListPage, which pages it under
 * a deadlock retry policy and projects each row into a list contract.
 */
using Common;
using Common.Attributes;
using Common.Constants;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;

using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;

using Contracts;
using Contracts.Import;
using Contracts.Missions;

using DomainModel;
using DomainModel.Entitites;

using DomainServices.Contracts.Import;
using DomainServices.Contracts.Map;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using DomainServices.Settings.Sites;

using Licensing;
using Licensing.Enums;

using Microsoft.EntityFrameworkCore;

using Newtonsoft.Json;

using Polly;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

#nullable disable
#pragma warning disable CS1591

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService,
        IExportableEntityService<MissionFormImportInputContract>,
        IImportableEntityService<MissionFormImportInputContract>,
        IUniqueEntityService,
        IAddableEntityService<MissionFormImportInputContract>,
        IEditableEntityService<MissionFormImportInputContract>
    {
        [SecurityCheckDisabled]
        public async Task<GetInformationAndMissionListContract> GetList(GetMissionSearchContract missionSearchContract, bool isEls)
        {
            // The null check runs before the security context or data scope is touched, so a
            // missing contract fails without opening anything.
            ArgumentNullException.ThrowIfNull(missionSearchContract, nameof(missionSearchContract));

            GetInformationAndMissionListContract result;

            var securityContext = _securityContextProvider.Get();

            // Every query below, including the counts and GetMissionToAutoOpen, must run inside
            // this scope, so none of it can move past the closing brace.
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                var isDepartmentsUsageEnabled = await _siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);

                var departmentStationId = securityContext.DepartmentStationId;

                var userSession = await _userSessionManager.FindUserSession(securityContext.UserId);

                // These ids come from the user's session and are passed to every list contract
                // built in LoadMissionListPage.
                var idsOfMissionsOpenedByUser = userSession.OpenedMissions.Select(x => x.MissionId).ToList();

                var missionQueryContract = await _getMissionQueryContractCreator.Create(missionSearchContract, userSession, true);

                var filteredQuery = await _missionQueryingService.GetFilteredQuery(missionQueryContract, false);

                if (isEls)
                {
                    var onlyMissionWithResources = missionSearchContract.Filters.OnlyMissionWithResources;

                    var onlyMissionWithUnresources = missionSearchContract.Filters.OnlyMissionWithoutResources;

                    // The query is narrowed only when exactly one of the two flags is set; with
                    // both or neither set it is left unchanged.
                    if (onlyMissionWithResources && !onlyMissionWithUnresources)
                    {
                        // A resource counts as assigned only while its DeleteDate is null, so a
                        // mission whose resources are all soft-deleted matches the "without
                        // resources" branch instead.
                        filteredQuery = filteredQuery.Where(m =>
                            m.MissionResources.Any(r => r.DeleteDate == null));
                    }
                    else if (onlyMissionWithUnresources && !onlyMissionWithResources)
                    {
                        filteredQuery = filteredQuery.Where(m =>
                            !m.MissionResources.Any(r => r.DeleteDate == null));
                    }
                }

                var childMissionQuery = filteredQuery.Include(m => m.MainDepartmentStation);

                if (missionSearchContract.IsMultiMissionActive)
                {
                    // Missions with no ParentMissionId are always kept in multi-mission mode.
                    var parentMissionsQuery = filteredQuery.Where(q => q.ParentMissionId == null);

                    // A child is listed on its own only when its parent did not match the filter.
                    // If parent P and its child C both match, only P is listed; if only C matches,
                    // C is listed.
                    var childMissions = filteredQuery.Where(q => q.ParentMissionId != null &&
                                                                 !parentMissionsQuery.Select(p => p.Id).Contains(q.ParentMissionId.Value));

                    // The two sets cannot overlap, since one requires a null ParentMissionId and
                    // the other a non-null one.
                    var missionQuery = parentMissionsQuery.Union(childMissions);

                    // Sorting is applied to the combined query, so the page cut in
                    // LoadMissionListPage follows the requested order across both parents and
                    // children.
                    var listingQuery = _missionQueryingService.GetSortedQuery(missionQuery, missionQueryContract);

                    var missions = await LoadMissionListPage(listingQuery, missionSearchContract, isDepartmentsUsageEnabled, idsOfMissionsOpenedByUser);

                    // The total counts the union, not the sorted listing query, so it is the
                    // number of rows before LoadMissionListPage cuts the page. This count
                    // runs outside the deadlock retry policy.
                    result = new GetInformationAndMissionListContract()
                    {
                        Missions = missions,
                        TotalMissionsCount = await missionQuery.CountAsync()
                    };
                }
                else
                {
                    var listingQuery = _missionQueryingService.GetSortedQuery(filteredQuery, missionQueryContract);

                    var missions = await LoadMissionListPage(listingQuery, missionSearchContract, isDepartmentsUsageEnabled, idsOfMissionsOpenedByUser);

                    result = new GetInformationAndMissionListContract()
                    {
                        Missions = missions,

                        TotalMissionsCount = await filteredQuery.CountAsync()
                    };
                }

                // An empty page skips GetMissionToAutoOpen and leaves MissionToAutoOpen at its
                // default.
                if (result.Missions.Any())
                {
                    result.MissionToAutoOpen = await GetMissionToAutoOpen(result.Missions);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs one page of the listing query under the deadlock retry policy (3 retries, 100 ms)
        /// and builds the list contracts, each with its two latest state changes, newest first.
        /// </summary>
        private async Task<List<GetMissionListContract>> LoadMissionListPage(IQueryable<Mission> listingQuery, GetMissionSearchContract missionSearchContract, bool isDepartmentsUsageEnabled, List<Guid> idsOfMissionsOpenedByUser)
        {
            // The history projection inside the query parses each stored Value back into a
            // MissionStateEnum by this type.
            var missionStateEnumType = typeof(MissionStateEnum);
            // On a deadlock the whole paged query, including Skip, Take and the history subquery,
            // is run again. Only MissionState entries are read, and Enum.Parse expects each stored
            // Value to be a MissionStateEnum name. The department name is filled only when
            // department usage is enabled and the mission has a MainDepartmentStationId; otherwise
            // it is null.
            var missions = await PolicyBuilderHelper.GetAsyncRetryPolicyOnSqlDeadlock(3, 100).ExecuteAsync(async () => await listingQuery
                .Skip(missionSearchContract.Filters.Skip)
                .Take(missionSearchContract.Filters.Take)
                .Select(m => GetMissionDTO(
                    m,
                    m.MissionHistories
                        .Where(h => h.MissionField == MissionFieldEnum.MissionState)
                        .OrderByDescending(h => h.DateModified)
                        .Take(2)
                        .Select(h => new MissionStateHistoryContract
                        {
                            MissionState = (MissionStateEnum)Enum.Parse(missionStateEnumType, h.Value),
                            StateIcon = EnumImageContract<MissionStateEnum>.Get((MissionStateEnum?)Enum.Parse(missionStateEnumType, h.Value)),
                            User = h.User,
                            Role = h.Role,
                            DateModified = h.DateModified
                        }),
                    isDepartmentsUsageEnabled && m.MainDepartmentStationId.HasValue ? m.MainDepartmentStation.Name : null))
                .ToListAsync());

            // Each DTO is wrapped together with the same list of opened mission ids.
            return missions.Select(dto => new GetMissionListContract(dto, idsOfMissionsOpenedByUser)).ToList();
        }
    }
}
