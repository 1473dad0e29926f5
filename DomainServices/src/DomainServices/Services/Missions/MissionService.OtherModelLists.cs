using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Autofac;
using Contracts.Import;
using Contracts.LogisticModule;
using Contracts.Material;
using Framework.DataAccess.DataContext.Repositories;
using Contracts.Missions;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using MissionStateEnum = Common.Enums.EntityEnums.MissionStateEnum;
using DomainModel.Security;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Resources;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Settings;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Templates.Organogram;
using Common.Logging;
using DomainServices.Services.Missions.Querying;
using DomainServices.Services.Templates;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Users;
using Framework.DataAccess.DataContext;
using DomainServices.Interfaces.Messages;
using Interfaces.CommonServices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DomainServices.Interfaces.Simulation;
using DomainServices.Notifications.Grpc;
using DomainServices.Security.Sessions;
using Services.HostedServices;
using Enums.PagedSort;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService
    {
        /// <summary>
        /// Lists the missions matching a search, together with every map symbol, for either the
        /// rescue-service view (isEls) or the normal view.
        /// </summary>
        public async Task<GetInformationAndMissionListContract> GetList(GetMissionSearchContract missionSearchContract, bool isEls)
        {
            // Only active, undeleted missions are included. Category All matches every category.
            // Otherwise the enum values are compared as integers, so MissionCategoryFilter and the
            // mission category enum must keep matching numeric values. With isEls set, only
            // missions taken over by the rescue service are returned. Without it, taken-over
            // missions are excluded, and for the FireEmergency category, missions with a takeover
            // date are excluded as well.
            Expression<Func<Mission, bool>> predicate = (Mission mission) =>
                mission.IsActive && !mission.DeleteDate.HasValue && (missionSearchContract.Category == MissionCategoryFilter.All || (int)mission.MissionCategory == (int)missionSearchContract.Category) && (isEls
                                ? mission.IsElsTakenover == true
                                : (mission.IsElsTakenover == false
                                   && (missionSearchContract.Category != MissionCategoryFilter.FireEmergency || mission.TakeoverDate == null)));

            IEnumerable<SymbolInformationContract> enumerable;
            IEnumerable<MissionListContract> enumerable2;
            int totalItemSize;
            IQueryable<Mission> queryable2 = _missionRepository.GetAll();
            // The search-contract filters are applied first, and this predicate is then added as a
            // further Where. Both conditions must hold for a mission to be listed.
            queryable2 = SetMissionSearchContract(queryable2, missionSearchContract, isEls);
            queryable2 = queryable2.Where(predicate);
            {
                // All symbols are loaded regardless of which missions match, so the client can
                // resolve any symbol a mission refers to.
                enumerable = (await _symbolRepository.GetAll().ToListAsync()).Select((Symbol symbol) => new SymbolInformationContract(symbol));
                IQueryable<Mission> query = queryable2;
                // The summary is built per mission during projection, using the requested mission
                // state.
                List<MissionListContract> list = await query.Select((Mission missions) => new
                {
                    Value = _missionQueryingService.GetMissionListSummary(missions, missionSearchContract.MissionState, -1)
                }).Select(x => x.Value).ToListAsync();
                enumerable2 = list;
                // This counts the same filtered query without paging, so it equals the number of
                // missions listed.
                totalItemSize = query.Count();
            }

            return new GetInformationAndMissionListContract(enumerable, enumerable2, totalItemSize);
        }


        /// <summary>
        /// Returns one page of the station cockpit's open missions, sorted as requested, with the
        /// total count over all pages.
        /// </summary>
        public async Task<PagedContract<StationCockpitMissionContract, MissionOrderOptions>> GetStationCockpitList(
           PagedSortContract<MissionOrderOptions> pagedSortContract)
        {
            // This one license setting decides both the department filter and how each
            // StationCockpitMissionContract is built below.
            var isDepartmentsUsageEnabled = _siteSettingsProvider.LicenseConfigSettings.UseDepartments;

            // Stays null when departments are disabled or the logged-on user has no department
            // station. With departments enabled, a null here restricts the list to missions whose
            // MainDepartmentStationId is also null, because EF Core translates equality with a
            // null parameter to IS NULL.
            Guid? departmentStationId = null;

            if (isDepartmentsUsageEnabled && (await _userSessionManager.GetCurrentUserSession())?.DepartmentStationId != null)
            {
                // The cast only unwraps the nullable. The check above has already ruled out null.
                departmentStationId = (Guid)(await _userSessionManager.GetCurrentUserSession())?.DepartmentStationId;
            }

            Expression<Func<Mission, bool>> predicate = GetStationCockpitMissionFilter();

            Expression<Func<Mission, bool>> departmentPredicate = GetStationCockpitDepartmentFilter(isDepartmentsUsageEnabled, departmentStationId);

            var queryable = _missionRepository.GetAll().Include(x => x.GeoLocationOfInterest)
                .Include(x => x.ControlCenter).Include(x => x.OriginalCenter).Where(predicate).Where(departmentPredicate);

            // This counts after filtering but before sorting and paging, so the total covers every
            // page and not just the one returned.
            var totalItemSize = queryable.Count();

            // Every sort option orders descending. Unknown options fall back to mission start
            // date, which is the same order as CreateTime.
            queryable = pagedSortContract.OrderBy switch
            {
                MissionOrderOptions.Name => queryable.OrderByDescending(x => x.Name),
                MissionOrderOptions.SiteAddress => queryable.OrderByDescending(x => x.Site),
                MissionOrderOptions.CreateTime => queryable.OrderByDescending(x => x.MissionStartDate),
                MissionOrderOptions.MissionCode => queryable.OrderByDescending(x => x.MissionCode),
                _ => queryable.OrderByDescending(x => x.MissionStartDate),
            };

            // Each mission is projected into a StationCockpitMissionContract inside the query, so
            // the three Includes above are what make GeoLocationOfInterest, ControlCenter and
            // OriginalCenter available to that constructor.
            var query = await queryable.Select(
                    x => new StationCockpitMissionContract(_missionQueryingService, x,
                    isDepartmentsUsageEnabled))
                    .Skip(pagedSortContract.Skip)
                    .Take(pagedSortContract.Take)
                    .ToListAsync();

            // The sort settings are echoed back unchanged, together with the total count
            // from before paging.
            return new PagedContract<StationCockpitMissionContract, MissionOrderOptions>(pagedSortContract, totalItemSize, query);
        }


        /// <summary>
        /// Reloads cockpit rows for the given mission ids, for example to refresh specific entries.
        /// No department filter or paging is applied here, and the result order is not tied to the
        /// order of missionIds.
        /// </summary>
        public async Task<List<StationCockpitMissionContract>> GetStationCockpitListDetails(List<Guid> missionIds)
        {
            // This matches the cockpit filter except for the FireAndEmergency clause. An id whose
            // mission falls only under that clause, or that is closed without a takeover date, is
            // left out silently.
            Expression<Func<Mission, bool>> predicate = m =>
                m.DeleteDate == null && m.IsActive == true && ((m.MissionState != MissionStateEnum.Finished &&
                                                                m.IsElsTakenover == true) ||
                                                               m.TakeoverDate != null);

            var queryable = _missionRepository.GetAll().Include(x => x.GeoLocationOfInterest)
                .Include(x => x.ControlCenter).Include(x => x.OriginalCenter).Where(predicate).Where(x => missionIds.Contains(x.Id));

            // Read here, as in GetStationCockpitList, so that each row is built the same way the
            // paged list builds it.
            var isDepartmentsUsageEnabled = _siteSettingsProvider.LicenseConfigSettings.UseDepartments;

            return await queryable.Select(
                    x => new StationCockpitMissionContract(_missionQueryingService, x,
                    isDepartmentsUsageEnabled))
                .ToListAsync();
        }

    }
}
