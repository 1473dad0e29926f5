/*
 * Builds Entity Framework queries over missions without running them; callers materialize the
 * result. The base query drops missions being taken over or deleted, and optionally drops planned
 * and soft-deleted ones. GetFilteredQuery then adds, in order, the injected search filters,
 * optional department access, a start-date range, excluded ids and the special-operation rule, and
 * hands the result to the synchronization access subservice. GetSortedQuery orders a query by
 * looking up the requested column in a static table of key expressions. GetFilteredAndSortedQuery
 * chains the two and never fetches provisional missions.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Repositories.Filters;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.Missions.Querying
{
    internal class MissionQueryingService : IMissionQueryingService
    {
        private readonly IRepository<Mission> missionRepository;
        private readonly IEnumerable<EntityFilter<GetMissionSearchContract, Mission>> missionFilters;
        private readonly IMissionSynchronizationAccessSubservice missionSynchronizationAccessSubservice;

        /// <summary>
        /// Lookup table from sort column to key expressions. Lookup takes the first entry for a
        /// column, and a column with no entry leaves the query unsorted. RegistrationNumber and
        /// DefaultMissionSort share the same keys: start year, then YearId within that year.
        /// </summary>
        private static readonly IEnumerable<SortColumnMapping> sortColumnMappings = new List<SortColumnMapping>
        {
            new SortColumnMapping
            (
                MissionFilterSortColumn.Date,
                mainSortExpression: x => x.StartDate
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.RegistrationNumber,
                mainSortExpression: x => x.StartDate.Year,
                thenSortExpression: x => x.YearId
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.CreatedBy,
                mainSortExpression: x => x.CreatorUser.Name
            ),

            new SortColumnMapping
            (
                MissionFilterSortColumn.DispatchNumber,
                mainSortExpression: x => x.DispatchNumber
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.Keyword,
                mainSortExpression: x => x.AlarmKeyword
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.Disposition,
                mainSortExpression: x => x.AlarmDefinition
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.Details,
                mainSortExpression: x => x.AlarmDetail
            ),

            new SortColumnMapping
            (
                MissionFilterSortColumn.NotifiedDepartment,
                mainSortExpression: x => x.MainDepartmentStation.Name
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.MissionType,
                mainSortExpression: x => x.MissionType
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.City,
                mainSortExpression: x => x.District.Name
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.DateCreated,
                mainSortExpression: x => x.DateCreated
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.DateModified,
                mainSortExpression: x => x.DateModified
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.SimulationStartDate,
                mainSortExpression: x => x.SimulationStartDate
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.DefaultMissionSort,
                mainSortExpression: x => x.StartDate.Year,
                thenSortExpression: x => x.YearId
            ),
            new SortColumnMapping
            (
                MissionFilterSortColumn.MapAddress,
                mainSortExpression: x => x.MapAddress
                )
        };

        public MissionQueryingService(
            IRepository<Mission> missionRepository,
            IEnumerable<EntityFilter<GetMissionSearchContract, Mission>> missionFilters
            , IMissionSynchronizationAccessSubservice missionSynchronizationAccessSubservice)
        {
            this.missionRepository = missionRepository;
            this.missionFilters = missionFilters;
            this.missionSynchronizationAccessSubservice = missionSynchronizationAccessSubservice;
        }

        /// <summary>
        /// Each step wraps the query from the step before, so every condition is combined with AND.
        /// The synchronization access filter runs last, on the fully filtered query.
        /// </summary>
        public async Task<IQueryable<Mission>> GetFilteredQuery(GetMissionQueryContract missionQueryContract, bool shouldFetchProvisionalMissions = false)
        {
            IQueryable<Mission> query = GetBaseQuery(missionQueryContract.ExcludeDeleted, missionQueryContract.IsMultiMission, shouldFetchProvisionalMissions);
            query = FilterBySearchContract(query, missionQueryContract.SearchContract);
            // Department access is applied only when the contract asks for it. The
            // special-operation rule below is applied either way.
            if (missionQueryContract.ApplyDepartmentFiltering)
            {
                query = FilterByDepartment(query, missionQueryContract.IdOfCurrentDepartmentWithItsChildren);
            }
            // Both date bounds are inclusive and independent. For example, setting only From keeps
            // every mission starting on or after it, with no upper limit.
            if (missionQueryContract.SearchContract.StartDateFilterFrom.HasValue)
                query = query.Where(x => x.StartDate >= missionQueryContract.SearchContract.StartDateFilterFrom);

            if (missionQueryContract.SearchContract.StartDateFilterTo.HasValue)
                query = query.Where(x => x.StartDate <= missionQueryContract.SearchContract.StartDateFilterTo);

            // A null or empty exclusion list adds no condition at all.
            if (missionQueryContract.SearchContract.ExcludedMissionIds != null && missionQueryContract.SearchContract.ExcludedMissionIds.Any())
                query = query.Where(x => !missionQueryContract.SearchContract.ExcludedMissionIds.Contains(x.Id));
            query = FilterSpecialOperationMission(query, missionQueryContract.IdOfCurrentDepartment);

            return await missionSynchronizationAccessSubservice.FilterMissionBySynchronizationAccess(query);
        }

        /// <summary>
        /// Provisional (planned) missions are always left out here, because the optional flag is
        /// not passed.
        /// </summary>
        public async Task<IQueryable<Mission>> GetFilteredAndSortedQuery(GetMissionQueryContract missionQueryContract)
        {
            IQueryable<Mission> filteredQuery = await GetFilteredQuery(missionQueryContract);

            return GetSortedQuery(filteredQuery, missionQueryContract);
        }
        public IQueryable<Mission> GetSortedQuery(IQueryable<Mission> query, GetMissionQueryContract missionQueryContract)
        {
            // The column comes from the search contract. When it is missing, DefaultMissionSort is
            // used only if UseDefaultSortingIfNotProvided is set; otherwise it stays null. The
            // direction is resolved the same way, with Descending as the default. Example: no
            // column, no direction and the flag on give start year descending, then YearId
            // descending.
            var sortColumn = missionQueryContract?.SearchContract?.SortColumn ?? (missionQueryContract.UseDefaultSortingIfNotProvided ? MissionFilterSortColumn.DefaultMissionSort : (MissionFilterSortColumn?)null);
            var sortDirection = missionQueryContract?.SearchContract?.SortDirection ?? (missionQueryContract.UseDefaultSortingIfNotProvided ? ListSortDirection.Descending : (ListSortDirection?)null);
            // With no column, the query is returned in whatever order the database gives.
            if (!sortColumn.HasValue)
            {
                return query;
            }

            var sortColumnMapping = sortColumnMappings
                .FirstOrDefault(s => s.FilterSortColumn == sortColumn.Value);

            // A column with no entry in the table is ignored rather than rejected.
            if (sortColumnMapping == null)
            {
                return query;
            }

            // Only some columns have a second key; for those, the second key follows the same
            // direction as the main key.
            var hasThenSortExpression = sortColumnMapping.ThenSortExpression != null;

            // A null direction falls to the default arm. For example, a column of City with no
            // direction and the flag off returns the query unsorted.
            return sortDirection switch
            {
                ListSortDirection.Ascending => hasThenSortExpression
                    ? query
                        .OrderBy(sortColumnMapping.MainSortExpression)
                        .ThenBy(sortColumnMapping.ThenSortExpression)
                    : query.OrderBy(sortColumnMapping.MainSortExpression),

                ListSortDirection.Descending => hasThenSortExpression
                    ? query
                        .OrderByDescending(sortColumnMapping.MainSortExpression)
                        .ThenByDescending(sortColumnMapping.ThenSortExpression)
                    : query.OrderByDescending(sortColumnMapping.MainSortExpression),

                _ => query
            };
        }
        /// <summary>
        /// Missions with IsElsBeingTakenover or IsElsBeingDeleted set are always excluded. Priority
        /// and MissionAsOrganogramArea are eagerly loaded for every caller. The isMultiMission
        /// argument is not read here.
        /// </summary>
        public IQueryable<Mission> GetBaseQuery(bool excludeDeleted, bool isMultiMission, bool shouldFetchProvisionalMissions = false)
        {
            IQueryable<Mission> query = missionRepository
                .GetMany(m => m.IsElsBeingTakenover == false && m.IsElsBeingDeleted == false)
                .Include(q => q.Priority)
                .Include(q => q.MissionAsOrganogramArea)
                ;
            // Planned missions are provisional and appear only when the caller asks for them.
            if (!shouldFetchProvisionalMissions)
            {
                query = query.Where(m => m.MissionState != MissionStateEnum.Planned);
            }
            // Soft-deleted missions are those with a DeleteDate; they are kept unless
            // excludeDeleted is true.
            if (excludeDeleted)
            {
                query = query.Where(m => m.DeleteDate == null);
            }
            return query;
        }

        /// <summary>
        /// Applies, in the order the injected collection yields them, every filter whose
        /// IsAppliable accepts the search contract. Filters that do not apply are skipped, so an
        /// empty contract can leave the query unchanged.
        /// </summary>
        private IQueryable<Mission> FilterBySearchContract(
            IQueryable<Mission> missions,
            GetMissionSearchContract missionSearchContract)
        {
            foreach (EntityFilter<GetMissionSearchContract, Mission> missionFilter in missionFilters)
            {
                if (missionFilter.IsAppliable(missionSearchContract))
                {
                    missions = missionFilter.Apply(missions, missionSearchContract);
                }
            }

            return missions;
        }

        /// <summary>
        /// Keeps special-operation missions only when their main department equals the current
        /// department. Missions of every other type pass through untouched.
        /// </summary>
        private IQueryable<Mission> FilterSpecialOperationMission(IQueryable<Mission> missions, Guid? currentDepartment)
        {
            // Filtriranje da se doda operacija na svoj odjel
            return missions
                .Where(m => m.MissionType == MissionTypeEnum.SpecialOperation && currentDepartment == m.MainDepartmentStationId
                            || m.MissionType != MissionTypeEnum.SpecialOperation);
        }

        /// <summary>
        /// Example with departmentIds = [D2]: a mission owned by D1 and shared to D2 without full
        /// access is kept by the last clause. A mission with no owner that has a takeover date and
        /// only that same share is dropped, because an ownerless mission needs a full-access share
        /// once it has been taken over and has share configurations.
        /// </summary>
        private IQueryable<Mission> FilterByDepartment(IQueryable<Mission> missions, List<Guid> departmentIds)
        {
            // Filtriranje aktivnosti po visini ovlastenja
            // 1. Sve misije koje nemaju svoj odjel => novoprimljene misije
            // 2. Ostali uslovi i filteri
            return missions
                .Where(m =>
                   // 1.
                   ((m.MainDepartmentStationId == null && !m.TakeoverDate.HasValue))
                   || (m.MainDepartmentStationId == null && !m.MissionShareConfigurations.Any())
                   || (m.MainDepartmentStationId == null && m.MissionShareConfigurations.Any(msc => msc.DepartmentStationId.HasValue && departmentIds.Contains(msc.DepartmentStationId.Value) && msc.HasFullAccess))

                   // 2.
                   || (m.MainDepartmentStationId.HasValue && departmentIds.Contains(m.MainDepartmentStationId.Value))
                   || (m.MainDepartmentStationId.HasValue && m.MissionShareConfigurations.Any(msc =>
                       msc.DepartmentStationId.HasValue && departmentIds.Contains(msc.DepartmentStationId.Value)))
                );
        }

        /// <summary>
        /// Pairs a sort column with a main key and an optional second key. The properties have
        /// private setters and are set only in the constructor.
        /// </summary>
        private class SortColumnMapping
        {
            /// <summary>
            /// Leaving thenSortExpression null means a single-key sort in GetSortedQuery.
            /// </summary>
            public SortColumnMapping(
                MissionFilterSortColumn filterSortColumn,
                Expression<Func<Mission, object>> mainSortExpression,
                Expression<Func<Mission, object>> thenSortExpression = null)
            {
                FilterSortColumn = filterSortColumn;
                MainSortExpression = mainSortExpression;
                ThenSortExpression = thenSortExpression;
            }

            public MissionFilterSortColumn FilterSortColumn { get; private set; }

            public Expression<Func<Mission, object>> MainSortExpression { get; private set; }

            public Expression<Func<Mission, object>> ThenSortExpression { get; private set; }
        }
    }
}
