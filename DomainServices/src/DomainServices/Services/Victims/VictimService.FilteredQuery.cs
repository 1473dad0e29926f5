/*
 * Loads the victims that match a filter contract, limited to the given missions and optionally to
 * the given sectors. A no-tracking query with related entities included is narrowed step by step
 * by each filter the contract sets, then ordered. Category queries from QueryBuilders are built on
 * top of that ordered query. RequestedFilter then picks one of three results: the whole filtered
 * set, one category's victims, or the victims common to several categories. Every branch returns a
 * materialized list.
 */
using MiviZo.Attributes.OrderableProps;
using Common.Enums.EntityEnums;

using DomainModel.Entitites;

using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Victims;

using Enums.PagedSort;

using Framework.DataAccess.DataContext.Repositories;


using Microsoft.EntityFrameworkCore;


namespace DomainServices.Services.Victims
{
    internal partial class VictimService : IVictimService
    {
        /// <summary>
        /// missionIds always restricts the result; accessibleSectorIds restricts it only when it
        /// holds at least one id.
        /// </summary>
        private List<Victim> BuildFilteredVictimsQuery(VictimFilterContract contract, UserSessionContract currentUserSession,
            IReadOnlyCollection<Guid> missionIds, IReadOnlyCollection<Guid>? accessibleSectorIds = null)
        {
            // Mission is included twice so that both ThenInclude paths get loaded. Victims with no
            // MissionId and soft-deleted victims (DeleteDate set) are dropped here, before any
            // optional filter.
            var victimsQuery = victimRepository
                .GetAll()
                .AsNoTracking()
                .Include(v => v.Sector)
                .Include(v => v.TransportResource)
                .Include(v => v.DoctorResource)
                .Include(v => v.Hospital)
                .Include(v => v.Mission)
                    .ThenInclude(m => m.MissionAsOrganogramArea)
                .Include(v => v.Mission)
                    .ThenInclude(m => m.ChildMissions)
                .Include(v => v.CollectionPointTriage)
                .Include(v => v.FavouriteForRoles)
                .Where(v => v.MissionId.HasValue && missionIds.Contains(v.MissionId.Value)
                            && v.DeleteDate == null);

            // An empty collection counts as no restriction, like null. When ids are given, victims
            // without a sector are excluded.
            if (accessibleSectorIds != null && accessibleSectorIds.Any())
            {
                victimsQuery = victimsQuery.Where(v => v.SectorId.HasValue && accessibleSectorIds.Contains(v.SectorId.Value));
            }

            if (contract.Ids is not null && contract.Ids.Any())
            {
                victimsQuery = victimsQuery.Where(v => contract.Ids.Contains(v.Id));
            }

            // Exact match on the current address; a null or empty value skips this filter.
            if (contract.CurrentMapAddress?.Length > 0)
            {
                victimsQuery = victimsQuery.Where(v => v.CurrentMapAddress == contract.CurrentMapAddress);
            }

            // A victim passes if any of its triage history rows was created on or after the start,
            // or if its own TriageDate is. For example, with a start on day 5 and history rows on
            // days 3 and 7, the victim is kept.
            if (contract.FoundAtDateStart != null)
            {
                var startDate = contract.FoundAtDateStart.Value;
                var triageHistory = victimTriageHistoryRepository
                    .GetAll();

                victimsQuery = victimsQuery
                    .Where(v => triageHistory
                                    .Any(t => v.Id == t.VictimId && t.DateCreated >= startDate)
                                || v.TriageDate >= startDate);
            }

            // This check is separate from the start check, so different rows can satisfy each one.
            // History rows on days 1 and 10 still pass a range of days 4 to 6.
            if (contract.FoundAtDateEnd.HasValue)
            {
                var endDate = contract.FoundAtDateEnd.Value;
                var triageHistory = victimTriageHistoryRepository
                    .GetAll();

                victimsQuery = victimsQuery
                    .Where(v => triageHistory
                                    .Any(t => v.Id == t.VictimId && t.DateCreated <= endDate)
                                || v.TriageDate <= endDate);
            }

            if (contract.FoundAtMapAddress?.Length > 0)
            {
                victimsQuery = victimsQuery.Where(v => v.FoundAtMapAddress == contract.FoundAtMapAddress);
            }

            // Keeps only victims marked as favourite for the session's current role.
            if (contract.IsFavourite)
            {
                victimsQuery = victimsQuery
                    .Where(v => v.FavouriteForRoles.Any(f => f.VictimId == v.Id && f.RoleId == currentUserSession.CurrentRoleId));
            }

            // Substring match on any of these fields, OR-ed together; Number and TelemetryId are
            // matched on their string form.
            if (contract.SearchText?.Length > 0)
            {
                victimsQuery = victimsQuery
                    .Where(v => v.CurrentMapAddress.Contains(contract.SearchText) ||
                                v.ContactPerson.Contains(contract.SearchText) ||
                                v.ContaminationDetails.Contains(contract.SearchText) ||
                                v.Destination.Contains(contract.SearchText) ||
                                v.Diagnose.Contains(contract.SearchText) ||
                                v.FoundAtMapAddress.Contains(contract.SearchText) ||
                                v.FirstName.Contains(contract.SearchText) ||
                                v.HomeAddress.Contains(contract.SearchText) ||
                                v.HospitalNotes.Contains(contract.SearchText) ||
                                v.LanguagesSpoken.Contains(contract.SearchText) ||
                                v.LastName.Contains(contract.SearchText) ||
                                v.MapAddress.Contains(contract.SearchText) ||
                                v.MedicalCardNumber.Contains(contract.SearchText) ||
                                v.Notes.Contains(contract.SearchText) ||
                                v.Number.ToString().Contains(contract.SearchText) ||
                                v.TelemetryId.ToString().Contains(contract.SearchText)
                            );
            }

            // A null or empty Triage list leaves the query unchanged.
            if (contract.Triage?.Any() is true)
            {
                victimsQuery = victimsQuery
                        .Where(v => contract.Triage.Contains(v.TriageEnum));
            }

            // Order
            victimsQuery = victimsQuery.ApplyOrderingFromAttribute(
                contract.OrderBy,
                contract.OrderDirection
            );

            // Each QueryBuilders delegate receives the filtered, ordered query and the contract,
            // giving one query per category key.
            var categoryQueries = QueryBuilders.ToDictionary(kvp => kvp.Key, kvp => kvp.Value(victimsQuery, contract));

            var filter = RequestedFilter(contract);
            switch (filter.filterType)
            {
                case FilterType.Reset:
                    // Reset ignores categories and returns the full filtered set.
                    return victimsQuery.ToList();

                case FilterType.CategoryFilter:
                    // Only the first requested category is used; a category without a builder
                    // gives an empty list.
                    var category = filter.categories.FirstOrDefault();
                    return categoryQueries.TryGetValue(category, out var catQuery)
                        ? catQuery.ToList()
                        : new List<Victim>();

                case FilterType.CombinedFilter:
                    // Requested categories that have no builder are skipped; each remaining
                    // category query is reduced to victim ids.
                    var selectedQueries = filter.categories
                        .Where(categoryQueries.ContainsKey)
                        .Select(f => categoryQueries[f]
                            .Select(v => v.Id))
                        .ToList();

                    // If no requested category has a builder, nothing is returned.
                    if (!selectedQueries.Any())
                        return new List<Victim>();

                    // Intersect keeps only ids present in every category; for example, {1,2,3} and
                    // {2,3,4} give {2,3}. The ids are collected into a set and the base query is
                    // filtered by them, so the earlier ordering applies.
                    var commonIds = selectedQueries
                        .Aggregate((a, b) => a.Intersect(b))
                        .ToHashSet();

                    return victimsQuery
                        .Where(v => commonIds.Contains(v.Id))
                        .ToList();

                // Any other filter type behaves like Reset.
                default:
                    return victimsQuery.ToList();
            }
        }
    }
}
