/*
 * Builds the victim lists and filter data for a victim overview screen, scoped by an access-scope
 * value, a current mission and a time reference. Every query follows the same pipeline:
 * ResolveRelevantMissionIdsAsync picks mission ids, then ApplyMissionFilter, ApplyStateCheckFilter
 * and a deactivation check narrow the victim query, and only the newest record per Number is kept.
 * GetVictimsFilter runs one id query per filter category, intersects the id sets and attaches
 * per-victim value lists, sector symbols and future-scope rows. GetVictims pages and loads full
 * entities, GetVictimHistoriesAsync turns history rows into display contracts, and GetResources
 * collects resource names.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DocumentFormat.OpenXml.Bibliography;
using DocumentFormat.OpenXml.Office2013.Excel;
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Victims;
using Microsoft.EntityFrameworkCore;
using SixLabors.ImageSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.WebSockets;
using System.Reflection.Metadata;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace DomainServices.Services.Victims
{
    internal partial class VictimService(
        IVictimRepository victimRepository,
        ISecurityDataProvider securityDataProvider,
        ICurrentUserSessionService currentUserSessionService,
        IVictimHistoryRepository victimHistoryRepository,
        IVictimSpRepository victimSpRepository,
        IActiveMissionStateService activeMissionStateService) : IVictimService
    {
        /// <summary>
        /// Returns one VictimFilterContract per victim id that survives every category except
        /// Search, filled with the values that victim contributes to each filter drop-down.
        /// </summary>
        async Task<List<VictimFilterContract>> IVictimService.GetVictimsFilter(
 int accessScopeEnum,
 Guid currentMissionId,
 DateTime now,
 DateTime futureNow,
 CancellationToken cancellationToken)
        {
            // The window runs from LastActiveWeeks before now up to now; ApplyStateCheckFilter
            // treats it as half-open.
            DateTime startDate = now.Subtract(WeirdConstants.LastActiveWeeks);
            DateTime endDate = now;

            // A null result means the mission filter is skipped entirely, which happens for the
            // CurrentMission scope.
            IReadOnlyCollection<Guid>? missionIds = await this.ResolveRelevantMissionIdsAsync(
                accessScopeEnum,
                currentMissionId,
                cancellationToken);

            IReadOnlyCollection<Guid> accessibleSectorIds =
                activeMissionStateService.GetAccessibleSectorIds(accessScopeEnum);

            UserSessionContract currentUserSession = currentUserSessionService.Current;

            IQueryable<Victim> victimsQuery = victimRepository.GetManyQueryableNoTracking();
            // Mission filtering and the state-check window are applied before deduplication, so a
            // victim record outside them never takes part in choosing the newest record per
            // Number.
            victimsQuery = ApplyMissionFilter(victimsQuery, missionIds);
            victimsQuery = ApplyStateCheckFilter(victimsQuery, startDate, endDate);

            // Deactivated records are dropped before grouping. For example, if the newest record
            // for Number 7 is deactivated before now but an older one is not, the older record is
            // kept for Number 7.
            victimsQuery = victimsQuery
                .Where(x => x.DeactivateMinutes == null || x.DeactivateMinutes >= now)
                .GroupBy(x => x.Number)
                .Select(gg => gg.OrderByDescending(x => x.DateCreated).FirstOrDefault())!;

            // The category filter uses the sector ids for this access scope and the session's
            // organization id, and it runs on the already deduplicated rows.
            victimsQuery = victimsQuery.ApplyCategoryFilter(accessibleSectorIds, currentUserSession.CurrentOrganizationId);

            VictimFilterContract contract = new();

            // Maps each filter category to a function that narrows a query by the matching
            // contract fields. Categories that return the query unchanged contribute every
            // deduplicated id. Transport and Position OR their checked options together and only
            // filter when HasTransportFilter or HasPositionFilter is true.
            Dictionary<FilterCategory, Func<IQueryable<Victim>, VictimFilterContract, IQueryable<Victim>>> categoryFilters = new()
            {
                [FilterCategory.Favourite] = (query, filterContract) => query
                    .WhereIf(filterContract.IsFavourite, v => v.FavouriteForRoles.Any(f => f.VictimId == v.Id && f.RoleId == currentUserSession.CurrentRoleId)),
                [FilterCategory.Category] = (query, filterContract) => query,
                [FilterCategory.MissionSector] = (query, filterContract) => query,
                [FilterCategory.Transport] = (query, filterContract) => !HasTransportFilter(filterContract)
                    ? query
                    : query.Where(v =>
                        (filterContract.TransportType != null && filterContract.TransportType == v.TransportTypeEnum) ||
                        (filterContract.IsTransportPriority && v.TransportTypeEnum == VictimTransportTypeEnum.TopPriority) ||
                        (filterContract.IsTransportReady && v.IsTransportReady)),
                [FilterCategory.Hospital] = (query, filterContract) => query,
                [FilterCategory.Destination] = (query, filterContract) => query,
                [FilterCategory.Diagnose] = (query, filterContract) => query,
                [FilterCategory.Dispatch] = (query, filterContract) => query,
                [FilterCategory.Gender] = (query, filterContract) => query
                    .WhereIf(filterContract.Gender != null, v => v.GenderEnum == filterContract.Gender),
                [FilterCategory.GenderAge] = (query, filterContract) => query,
                [FilterCategory.Position] = (query, filterContract) => !HasPositionFilter(filterContract)
                    ? query
                    : query.Where(v =>
                        (filterContract.IsWhellchairPosition && v.BodyPositionEnum == VictimBodyPositionEnum.WhellChair) ||
                        (filterContract.IsWalkingPosition && v.BodyPositionEnum == VictimBodyPositionEnum.Walking) ||
                        (filterContract.IsLayingPosition && v.BodyPositionEnum == VictimBodyPositionEnum.Laying) ||
                        (filterContract.IsSittingPosition && v.BodyPositionEnum == VictimBodyPositionEnum.Sitting)),
                [FilterCategory.Search] = (query, filterContract) => query
            };

            // Each category query is composed on the same base query and the contract created
            // above. Nothing runs against the database until the loop below materializes the ids.
            Dictionary<FilterCategory, IQueryable<Victim>> categoryQueries =
                categoryFilters.ToDictionary(kvp => kvp.Key, kvp => kvp.Value(victimsQuery, contract));

            Dictionary<FilterCategory, List<Guid>> idsByCategory = new();
            // The category queries run one after another on the same repository, each awaited
            // before the next, and each produces the ids of that category's matching victims.
            foreach (FilterCategory category in categoryQueries.Keys)
            {
                idsByCategory[category] = await categoryQueries[category]
                    .Select(v => v.Id)
                    .ToListAsync(cancellationToken);
            }

            // The ids present in Favourite, Category and MissionSector form the base that every
            // availability set starts from.
            HashSet<Guid> commonIds = new(idsByCategory[FilterCategory.Favourite]);
            commonIds.IntersectWith([.. idsByCategory[FilterCategory.Category]]);
            commonIds.IntersectWith([.. idsByCategory[FilterCategory.MissionSector]]);

            // Each availability set intersects the base with the other categories but leaves out
            // its own. For example, with base {A,B,C}, Transport {A,B} and Position {B,C}, this
            // set ends up as {B} if the other lists contain B. Gender, GenderAge and Dispatch are
            // not intersected here.
            HashSet<Guid> availableForGender = new(commonIds);
            availableForGender.IntersectWith([.. idsByCategory[FilterCategory.Transport]]);
            availableForGender.IntersectWith([.. idsByCategory[FilterCategory.Hospital]]);
            availableForGender.IntersectWith([.. idsByCategory[FilterCategory.Destination]]);
            availableForGender.IntersectWith([.. idsByCategory[FilterCategory.Diagnose]]);
            availableForGender.IntersectWith([.. idsByCategory[FilterCategory.Position]]);
            availableForGender.IntersectWith([.. idsByCategory[FilterCategory.Search]]);

            // This set skips Search and Dispatch. It also decides which victims appear in the
            // returned list.
            HashSet<Guid> availableForSearch = new(commonIds);
            availableForSearch.IntersectWith([.. idsByCategory[FilterCategory.Transport]]);
            availableForSearch.IntersectWith([.. idsByCategory[FilterCategory.Hospital]]);
            availableForSearch.IntersectWith([.. idsByCategory[FilterCategory.Destination]]);
            availableForSearch.IntersectWith([.. idsByCategory[FilterCategory.Diagnose]]);
            availableForSearch.IntersectWith([.. idsByCategory[FilterCategory.Gender]]);
            availableForSearch.IntersectWith([.. idsByCategory[FilterCategory.GenderAge]]);
            availableForSearch.IntersectWith([.. idsByCategory[FilterCategory.Position]]);

            // This set skips Search, Gender, GenderAge and Dispatch. It feeds the transport,
            // position, hospital, destination and dispatch value lists.
            HashSet<Guid> availableForFavourite = new(commonIds);
            availableForFavourite.IntersectWith([.. idsByCategory[FilterCategory.Transport]]);
            availableForFavourite.IntersectWith([.. idsByCategory[FilterCategory.Hospital]]);
            availableForFavourite.IntersectWith([.. idsByCategory[FilterCategory.Destination]]);
            availableForFavourite.IntersectWith([.. idsByCategory[FilterCategory.Diagnose]]);
            availableForFavourite.IntersectWith([.. idsByCategory[FilterCategory.Position]]);

            // This set matches the gender set, so sector symbols are fetched for victims that pass
            // every category except Gender, GenderAge and Dispatch.
            HashSet<Guid> availableForMissionSector = new(commonIds);
            availableForMissionSector.IntersectWith([.. idsByCategory[FilterCategory.Transport]]);
            availableForMissionSector.IntersectWith([.. idsByCategory[FilterCategory.Hospital]]);
            availableForMissionSector.IntersectWith([.. idsByCategory[FilterCategory.Destination]]);
            availableForMissionSector.IntersectWith([.. idsByCategory[FilterCategory.Diagnose]]);
            availableForMissionSector.IntersectWith([.. idsByCategory[FilterCategory.Position]]);
            availableForMissionSector.IntersectWith([.. idsByCategory[FilterCategory.Search]]);

            // This set intersects every category except Dispatch.
            HashSet<Guid> availableForCategory = new(commonIds);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.Transport]]);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.Hospital]]);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.Destination]]);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.Diagnose]]);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.Gender]]);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.GenderAge]]);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.Position]]);
            availableForCategory.IntersectWith([.. idsByCategory[FilterCategory.Search]]);

            // Each call gets an availability set and a fresh no-tracking query narrowed to victims
            // whose relevant field is not null, and it returns string lists keyed by victim id.
            // Victims with no entry get an empty list in the result below.
            Dictionary<Guid, List<string>> transport = BuildCountDict(availableForFavourite, victimRepository.GetManyQueryableNoTracking().Where(x => x.TransportTypeEnum != null), 20);
            Dictionary<Guid, List<string>> gender = BuildCountDict(availableForGender, victimRepository.GetManyQueryableNoTracking().Where(x => x.GenderEnum != null), 20);
            Dictionary<Guid, List<string>> genderAge = BuildCountDict(availableForSearch, victimRepository.GetManyQueryableNoTracking().Where(x => x.GenderAgeEnum != null), 20);
            Dictionary<Guid, List<string>> position = BuildCountDict(availableForFavourite, victimRepository.GetManyQueryableNoTracking().Where(x => x.BodyPositionEnum != null), 20);
            Dictionary<Guid, List<string>> hospital = BuildCountDict(availableForFavourite, victimRepository.GetManyQueryableNoTracking().Where(x => x.LandmarkObjectHospitalName != null), 20);
            Dictionary<Guid, List<string>> destination = BuildCountDict(availableForFavourite, victimRepository.GetManyQueryableNoTracking().Where(x => x.Destination != null), 20);
            Dictionary<Guid, List<string>> diagnose = BuildCountDict(availableForSearch, victimRepository.GetManyQueryableNoTracking().Where(x => x.Diagnose != null), 20);
            Dictionary<Guid, List<string>> dispatch = BuildCountDict(availableForFavourite, victimRepository.GetManyQueryableNoTracking().Where(x => x.Mission != null && x.Mission.DispatchNumber != null), 20);
            // Returns one entry for every id in the set, possibly with an empty list, built from
            // the victims' sector history.
            Dictionary<Guid, List<(Guid VictimId, Guid? SectorId, string SectorSymbol)>> sectors = await this.GetVictimSectorSymbolsAsync(availableForMissionSector, cancellationToken);

            DateTime timeFilter = now.Subtract(WeirdConstants.LastActiveWeeks);

            // ToDictionary throws if the map returns the same VictimId twice. Victims missing from
            // the map get null name fields and IsFutureScopeRow false below.
            Dictionary<Guid, FutureScopeExistenceRow?> futureScope = victimSpRepository
                .GetFutureScopeExistenceMap(availableForSearch, timeFilter)
                .ToDictionary(x => x.VictimId, x => x);

            // Missing lookups fall back to empty strings and empty lists. Sector symbols are
            // ordered by SectorId descending, and null SectorIds sort last.
            return availableForSearch.Select(x =>
            new VictimFilterContract
            {
                Id = x,
                Number = futureScope.GetValueOrDefault(x)?.MissionVictimNumber,
                NumberPrefix = futureScope.GetValueOrDefault(x)?.NumberPrefix ?? string.Empty,
                FirstName = futureScope.GetValueOrDefault(x)?.FirstName ?? string.Empty,
                LastName = futureScope.GetValueOrDefault(x)?.LastName ?? string.Empty,
                Transports = transport.GetValueOrDefault(x, []),
                Genders = gender.GetValueOrDefault(x, []),
                GenderDescriptions = genderAge.GetValueOrDefault(x, []),
                Positions = position.GetValueOrDefault(x, []),
                Hospitals = hospital.GetValueOrDefault(x, []),
                Destinations = destination.GetValueOrDefault(x, []),
                Dispatches = dispatch.GetValueOrDefault(x, []),
                Diagnoses = diagnose.GetValueOrDefault(x, []),
                Sectors = sectors.GetValueOrDefault(x, [])
                                .OrderByDescending(s => s.SectorId)
                                .Select(s => s.SectorSymbol)
                                .ToList(),
                IsFutureScopeRow = futureScope.GetValueOrDefault(x) != null
            }).ToList();
        }

        /// <summary>
        /// Forwards the same arguments to ResolveContextualMissionIdAsync and returns its result
        /// unchanged.
        /// </summary>
        private async Task<Guid?> ResolveMissionIdAsync(
            int accessScopeEnum,
            Guid currentMissionId,
            CancellationToken cancellationToken)
        {
            return await this.ResolveContextualMissionIdAsync(accessScopeEnum, currentMissionId, cancellationToken);
        }

        private async Task<IReadOnlyCollection<Guid>?> ResolveRelevantMissionIdsAsync(
            int accessScopeEnum,
            Guid currentMissionId,
            CancellationToken cancellationToken)
        {
            // For the CurrentMission scope this returns null, so ApplyMissionFilter leaves the
            // query unrestricted by mission. Every other scope is resolved by
            // ResolveContextualRelevantMissionIdsAsync.
            if ((VictimsAccessScopeEnum)accessScopeEnum == VictimsAccessScopeEnum.CurrentMission)
            {
                return null;
            }

            return await this.ResolveContextualRelevantMissionIdsAsync(accessScopeEnum, currentMissionId, cancellationToken);
        }

        /// <summary>
        /// Computes the future-scope time window around the active mission. It returns null when
        /// there is no active mission state or no active start time.
        /// </summary>
        private async Task<(DateTime FutureStart, DateTime FutureEnd)?>
            ResolveActiveMissionWindowAsync(
            int accessScopeEnum,
            CancellationToken cancellationToken)
        {
            MissionStateData? activeMissionState =
                await this.GetActiveMissionStateAsync(accessScopeEnum, cancellationToken);

            if (activeMissionState is null || activeMissionState.ActiveStartDateTime is null)
            {
                return null;
            }

            // When the mission has an end time, the window closes FutureScopeAfterGapMinutes after
            // it. Otherwise it closes FutureScopeMaxActiveDuration after the start. The window
            // opens FutureScopeBeforeStart before the start.
            DateTime endDate =
                activeMissionState.ActiveEndDateTime
                    ?.AddMinutes(WeirdConstants.FutureScopeAfterGapMinutes)
                ?? activeMissionState.ActiveStartDateTime.Value
                    .Add(WeirdConstants.FutureScopeMaxActiveDuration);

            return (
                FutureStart:
                activeMissionState.ActiveStartDateTime.Value
                    .Subtract(WeirdConstants.FutureScopeBeforeStart),
                FutureEnd: endDate);
        }

        /// <summary>
        /// Only the CurrentOrganization and ChildOrganizationsMissions scopes have an active
        /// mission state. They call different active-mission-state service methods.
        /// </summary>
        private async Task<MissionStateData?> GetActiveMissionStateAsync(
            int accessScopeEnum,
            CancellationToken cancellationToken)
        {
            VictimsAccessScopeEnum accessScope = (VictimsAccessScopeEnum)accessScopeEnum;

            if (accessScope == VictimsAccessScopeEnum.CurrentOrganization)
            {
                return await activeMissionStateService
                    .GetActiveMissionStateInCurrentOrganizationAsync(cancellationToken);
            }

            if (accessScope == VictimsAccessScopeEnum.ChildOrganizationsMissions)
            {
                return await activeMissionStateService
                    .GetActiveMissionStateInAllChildrenOrganizationAsync(cancellationToken);
            }

            // Every other scope gets null, which makes ResolveActiveMissionWindowAsync return null
            // too.
            return null;
        }

        /// <summary>
        /// Restricts victims to the given missions. A null list returns the query unchanged. An
        /// empty list matches no rows through MissionId, because Contains over an empty collection
        /// is always false.
        /// </summary>
        private IQueryable<Victim> ApplyMissionFilter(
            IQueryable<Victim> query,
            IReadOnlyCollection<Guid>? missionIds)
        {
            if (missionIds == null)
            {
                return query;
            }

            Guid? currentUserOrganizationId = currentUserSessionService.Current.CurrentOrganizationId;

            // With an organization in the session, a victim also matches through a
            // dispatch-receiver record that points at one of the missions as its local mission, is
            // not canceled, and belongs to that organization.
            if (currentUserOrganizationId.HasValue)
            {
                return query.Where(x =>
                    (x.MissionId != null && missionIds.Contains(x.MissionId.Value)) ||
                    (x.MissionDispatchReceiverMission.Any(mdr =>
                        missionIds.Contains(mdr.LocalMissionId) && !mdr.IsMissionCanceled &&
                        mdr.OrganizationId == currentUserOrganizationId.Value)));
            }

            // Without a session organization, only victims whose own MissionId is in the list are
            // kept.
            return query.Where(x => x.MissionId != null && missionIds.Contains(x.MissionId.Value));
        }

        /// <summary>
        /// Keeps victims whose StateCheckDate lies in [startDate, endDate) or is null. A check
        /// exactly at endDate, which is now in both callers, is excluded.
        /// </summary>
        private IQueryable<Victim> ApplyStateCheckFilter(
            IQueryable<Victim> query,
            DateTime startDate,
            DateTime endDate)
        {
            return query.Where(x =>
                (x.StateCheckDate >= startDate && x.StateCheckDate < endDate) ||
                x.StateCheckDate == null);
        }

        /// <summary>
        /// Returns, for each requested victim id, its sector history entries paired with the sector
        /// symbol resolved through the stored-procedure repository.
        /// </summary>
        private async Task<Dictionary<Guid, List<(Guid VictimId, Guid? SectorId, string SectorSymbol)>>>
            GetVictimSectorSymbolsAsync(
            HashSet<Guid> victimIds,
            CancellationToken cancellationToken)
        {
            // The set is copied to a list so the id filter can be used in the queries below.
            List<Guid> victims = [.. victimIds];

            // Loads only history rows for the SectorId field, ordered newest first.
            List<VictimHistory> victimHistory = await victimRepository
                .GetManyQueryableNoTracking(x => victims.Contains(x.Id))
                .SelectMany(x => x.VictimHistory)
                .Where(s => s.VictimField == VictimFieldEnum.SectorId)
                .OrderByDescending(s => s.DateCreated)
                .Distinct()
                .ToListAsync();

            // The lookup set merges the sector ids from history with the victims' current SectorId
            // values. The per-victim lists below are built from the history rows alone.
            List<Guid?> sectorIds =
            [
                .. victimHistory
                    .Select(s => s.ValueId)
                    .Distinct(),
                .. await victimRepository
                    .GetManyQueryableNoTracking(x => victims.Contains(x.Id))
                    .Select(x => x.SectorId)
                    .ToListAsync()
            ];

            // Nulls are removed and ids deduplicated before the single symbol lookup.
            Dictionary<Guid, SectorSpData> sectorSymbols = await victimSpRepository
                .GetSectorSymbolsAsync([.. sectorIds.Where(x => x != null).Select(x => x!.Value).Distinct()]);

            // Every requested victim gets a key, so a victim without sector history maps to an
            // empty list.
            return victims
                .ToDictionary(
                    victimId => victimId,
                    victimId => victimHistory
                        .Where(x => x.VictimId == victimId)
                        .Select(x =>
                        {
                            SectorSpData? sectorSpData;

                            // A history row with no ValueId, or one whose sector is missing from
                            // the lookup, gets an empty symbol string.
                            if (x.ValueId == null)
                            {
                                sectorSpData = null;
                            }
                            else
                            {
                                sectorSpData = sectorSymbols
                                    .GetValueOrDefault((Guid)x.ValueId);
                            }

                            return (
                                VictimId: victimId,
                                SectorId: x.ValueId,
                                SectorSymbol: sectorSpData?.Symbol ?? string.Empty);
                        })
                        .ToList());
        }

        /// <summary>
        /// Applies the same scope, state-check and deactivation pipeline as GetVictimsFilter, adds
        /// text search, contract filters, category filters, sorting and paging, then loads the
        /// resulting victims with their related data.
        /// </summary>
        async Task<List<GetVictimsContract>> IVictimService.GetVictims(
            GetVictimFilterContract filter,
            int accessScopeEnum,
            Guid currentMissionId,
            DateTime now,
            DateTime futureNow, DateTime? timeSpan,
            CancellationToken cancellationToken)
        {
            DateTime startDate = now.Subtract(WeirdConstants.LastActiveWeeks);
            DateTime endDate = now;

            // A missing SearchContract is replaced by a new contract, so the filter steps below
            // always receive an instance.
            VictimFilterContract contract = filter.SearchContract ?? new VictimFilterContract();

            UserSessionContract? currentUserSession = currentUserSessionService.Current;

            IQueryable<Victim> victimsQuery = victimRepository.GetManyQueryableNoTracking();

            IReadOnlyCollection<Guid>? missionIds = await this.ResolveRelevantMissionIdsAsync(
                accessScopeEnum,
                currentMissionId,
                cancellationToken);

            IReadOnlyCollection<Guid> accessibleSectorIds =
                activeMissionStateService.GetAccessibleSectorIds(accessScopeEnum);

            victimsQuery = ApplyMissionFilter(victimsQuery, missionIds);
            victimsQuery = ApplyStateCheckFilter(victimsQuery, startDate, endDate);

            victimsQuery = victimsQuery
                .Where(x => x.DeactivateMinutes == null || x.DeactivateMinutes >= now);

            // When SearchString is set, it matches case-insensitively as a substring of names,
            // resource names, sector name, hospital, destination or diagnosis, because both sides
            // are lowercased and wrapped in %. Grouping by Number comes after the search, so the
            // newest record among the matching records is kept.
            IQueryable<Victim> query = victimsQuery.WhereIf(contract.SearchString != null, x =>
                EF.Functions.Like(x.FirstName!.ToLower(), "%" + contract.SearchString!.ToLower() + "%") ||
                EF.Functions.Like(x.LastName!.ToLower(), "%" + contract.SearchString!.ToLower() + "%") ||
                EF.Functions.Like(x.TransportResource.Name!.ToLower(), "%" + contract.SearchString!.ToLower() + "%") ||
                EF.Functions.Like(x.DoctorResource.Name!.ToLower(), "%" + contract.SearchString!.ToLower() + "%") ||
                EF.Functions.Like(x.Sector.Name!.ToLower(), "%" + contract.SearchString!.ToLower() + "%") ||
                EF.Functions.Like(x.LandmarkObjectHospitalName!.ToLower(), "%" + contract.SearchString!.ToLower() + "%") ||
                EF.Functions.Like(x.Destination!.ToLower(), "%" + contract.SearchString!.ToLower() + "%") ||
                EF.Functions.Like(x.Diagnose!.ToLower(), "%" + contract.SearchString!.ToLower() + "%"))
                .GroupBy(x => x.Number)
                .Select(gg => gg.OrderByDescending(x => x.DateCreated).FirstOrDefault())!;

            // Contract filters run before the category filter, and both run on the deduplicated
            // rows.
            IQueryable<Victim> filteredQuery = query.ApplyContractFilter(contract).ApplyCategoryFilter(accessibleSectorIds, currentUserSessionService.Current.CurrentOrganizationId);

            // Sorting and pagination run on the filtered query, then a join on Id back to the
            // Victims set produces plain victim rows that the Include calls below load related
            // data for.
            IQueryable<Victim> paginatedAndSortedQuery = from query2 in filteredQuery.ApplySortingAndPagination(contract)
                                                         join victim in context.Victims on query2.Id equals victim.Id
                                                         select victim;

            bool currentMissionHasMissionAreas = await this.CurrentMissionHasMissionAreasAsync(currentMissionId, cancellationToken);

            // Loads the mission with its organogram area and child missions, favourites,
            // collection-point triage, transport and doctor resources, sector and hospital in the
            // same query.
            List<Victim> victims = await paginatedAndSortedQuery
            .Include(x => x.Mission.MissionAsOrganogramArea)
            .Include(x => x.Mission.ChildMissions)
            .Include(x => x.FavouriteForRoles)
            .Include(x => x.CollectionPointTriage)
            .Include(x => x.TransportResource)
            .Include(x => x.DoctorResource)
            .Include(x => x.Sector)
            .Include(x => x.Hospital)
            .ToListAsync(cancellationToken);

            return victims
            .ToList();
        }

        /// <summary>
        /// Returns a victim's history entries, newest first, with each editor's name and readable
        /// sector names, optionally narrowed to one entry.
        /// </summary>
        async Task<List<VictimHistoryContract>> IVictimService.GetVictimHistoriesAsync(
         Guid victimId, Guid? victimHistoryId)
        {
            // Guid.Empty is treated like no id, so the caller gets the full history instead of an
            // empty result.
            if (victimHistoryId == Guid.Empty)
            {
                victimHistoryId = null;
            }

            // The whole history is loaded first, and the single-entry filter is applied in memory
            // afterwards.
            List<VictimHistory> victimHistories = (await victimRepository.GetManyQueryableNoTracking(x => x.Id == victimId).SelectMany(x => x.VictimHistory).OrderByDescending(s => s.DateCreated).ToListAsync())
                .WhereIf(victimHistoryId != null, s => s.Id == victimHistoryId).ToList();

            List<Guid> ids = victimHistories.Select(x => x.CreatedByUserResponsibleAgentId).ToList();

            // Maps the creating responsible-agent ids to names. Ids without a name later give a
            // null ModifiedByUser.
            Dictionary<Guid, string> resArr = await securityDataProvider.GetResponsibleAgentNamesDictionaryById(ids);

            List<Guid> symbolIds = victimHistories
                    .Where(s => s.VictimField == VictimFieldEnum.SectorId)
                    .Where(s => s.ValueId != null)
                    .Select(s => s.ValueId!.Value)
                    .Distinct()
                    .ToList();

            // Only SectorId history values are looked up, so those rows can show a sector name and
            // symbol instead of the raw value.
            Dictionary<Guid, (string Name, string Symbol)> sectorSymbols =
                await sectorSymbolsLoader.GetSectorSymbolsAsync(symbolIds);

            List<VictimHistoryContract> result = victimHistories
                .Select(s =>
                {
                    (string Name, string Symbol) sectorInfo = default;

                    // sectorInfo stays (null, null) unless a sector row resolves.
                    // GetValueOrDefault also returns (null, null) for an unknown id, so such rows
                    // fall back to the raw Value and a null Symbol.
                    if (s.VictimField == VictimFieldEnum.SectorId &&
                        s.ValueId != null)
                    {
                        sectorInfo =
                            sectorSymbols.GetValueOrDefault(
                                (Guid)s.ValueId);
                    }

                    return new VictimHistoryContract
                    {
                        ModifiedByUser =
                            resArr.GetValueOrDefault(
                                s.CreatedByUserResponsibleAgentId),
                        Value =
                            sectorInfo != (null, null)
                                ? sectorInfo.Name
                                : s.Value,
                        DateCreated = s.DateCreated,
                        VictimField = s.VictimField.ToString(),
                        Symbol =
                            sectorInfo != (null, null)
                                ? sectorInfo.Symbol
                                : null
                    };
                })
                .ToList();

            return result;
        }

        /// <summary>
        /// Returns at most two distinct transport resource names and at most two distinct doctor
        /// names from the mission resources, limited to the relevant missions' manning cards when a
        /// mission scope applies.
        /// </summary>
        async Task<(List<string> Transports, List<string> Doctors)> IVictimService.GetResources(int accessScopeEnum,
            Guid currentMissionId,
            DateTime now)
        {
            // Drops blank names, trims the rest and deduplicates case-insensitively, keeping the
            // first spelling seen, then takes two. For example, [" Alpha", "alpha", "", "Beta",
            // "Gamma"] gives ["Alpha", "Beta"].
            static List<string> TakeTop2Names(IEnumerable<string?> names)
            {
                return names
                    .Where(name => !string.IsNullOrWhiteSpace(name))
                    .Select(name => name!.Trim())
                    .GroupBy(name => name, StringComparer.OrdinalIgnoreCase)
                    .Select(group => group.Key)
                    .Take(2)
                    .ToList();
            }

            // A null result, which the CurrentMission scope produces, leaves the resource list
            // unfiltered.
            IReadOnlyCollection<Guid>? missionIds = await ResolveRelevantMissionIdsAsync(accessScopeEnum, currentMissionId, CancellationToken.None);

            // Stays null when no mission scope applies, and the filter below is skipped in that
            // case.
            List<Guid>? filteredManningCardIds = null;
            if (missionIds != null)
            {

                List<Guid> manningCardIds = await context.MissionManningCards.AsNoTracking()
                    .Where(x => missionIds.Contains(x.MissionId))
                    .Select(x => x.ManningCardId).ToListAsync();

                // For this one environment value, only manning cards marked IsSelectedForMission
                // are kept.
                if (environment == LocationCompanyLocationEnum.JalmeNix)
                {
                    manningCardIds = await context.ManningCards.AsNoTracking()
                    .Where(x => manningCardIds.Contains(x.Id) && x.IsSelectedForMission == true)
                    .Select(x => x.Id).ToListAsync();
                }

                filteredManningCardIds = manningCardIds;
            }

            List<ManningElement> transportResources =
                await activeMissionStateService.GetMissionResourcesAsync();

            // Resources are matched to the allowed manning cards in memory after all mission
            // resources have been fetched.
            if (filteredManningCardIds != null)
            {
                transportResources = transportResources
                    .Where(x =>
                        filteredManningCardIds.Contains(
                            x.ManningCardId))
                    .ToList();
            }

            // Transport and doctor names both come from the same filtered resource list, so each
            // name is taken from its own field on the same entries.
            List<string> transports = TakeTop2Names(
                transportResources.Select(x => x.Name));

            List<string> doctors = TakeTop2Names(
                transportResources.Select(x => x.DoctorName));

            return (transports, doctors);
        }
    }
}
