/*
 * Loads a mission's storybook events and informations, each list optionally narrowed by a title
 * search. Both methods follow the same path. The repository supplies a query limited to the
 * filter's mission, and an optional title condition is added. Only the needed columns are selected
 * and loaded, and the rows are then mapped in memory to contract objects. A null stored color
 * becomes a default-constructed color contract.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Simulation;
using DomainServices.Interfaces.Simulation;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Simulation;

public partial class StorybookService : IStorybookService
{
    public async Task<List<StorybookEventContract>> GetEventsAsync(GetStorybookItemsFilterContract filter)
    {
        var query = _simulationEventRepository.GetMany(x => x.MissionId == filter.MissionId);
        // A null or empty search text leaves the query unfiltered. When a search is given, rows
        // with a null title are excluded.
        if (!string.IsNullOrEmpty(filter.SearchText))
            query = query.Where(x => x.Title != null && x.Title.Contains(filter.SearchText!));

        // The anonymous projection limits which columns are loaded. Contract building happens only
        // after ToListAsync, so it runs in memory on the loaded rows.
        var result = await query
            .Select(x => new
            {
                x.Id,
                x.Color,
                x.LocalNumber,
                x.GlobalNumber,
                x.IsJoker,
                x.Title,
                x.ChangeRequest,
                x.StartDate,
                x.EndDate,
                x.ExpectedReaction,
                x.IsVisibleInTimeline
            })
            .ToListAsync();

        // The duration needs both dates and is null otherwise; for example, a start of 10:00 and
        // an end of 11:30 give 90 minutes. Date and EventStartDate both carry the start date.
        return result.Select(x => new StorybookEventContract
        {
            Id = x.Id,
            Color = x.Color.HasValue ? new SimulationItemColorEnumContract(x.Color.Value) : new SimulationItemColorEnumContract(),
            LocalNumber = x.LocalNumber,
            GlobalNumber = x.GlobalNumber,
            IsJoker = x.IsJoker,
            Title = x.Title,
            ChangeRequest = x.ChangeRequest,
            Date = x.StartDate,
            EventStartDate = x.StartDate,
            EventEndDate = x.EndDate,
            EventDurationInMinutes = x.EndDate.HasValue && x.StartDate.HasValue
                ? (x.EndDate.Value - x.StartDate.Value).TotalMinutes
                : null,
            ExpectedReaction = x.ExpectedReaction,
            IsVisibleInTimeline = x.IsVisibleInTimeline,
        }).ToList();
    }

    public async Task<List<StorybookInformationContract>> GetInformationsAsync(GetStorybookItemsFilterContract filter)
    {
        var query = _simulationInformationRepository.GetMany(x => x.MissionId == filter.MissionId);
        if (!string.IsNullOrEmpty(filter.SearchText))
            query = query.Where(x => x.Title != null && x.Title.Contains(filter.SearchText!));

        var result = await query
            .Select(x => new
            {
                x.Id,
                x.Color,
                x.Title,
                x.ChangeRequest,
                x.PlannedDate
            })
            .ToListAsync();

        // Informations have only a planned date, which becomes Date.
        return result.Select(x => new StorybookInformationContract
        {
            Id = x.Id,
            Color = x.Color.HasValue ? new SimulationItemColorEnumContract(x.Color.Value) : new SimulationItemColorEnumContract(),
            Title = x.Title,
            ChangeRequest = x.ChangeRequest,
            Date = x.PlannedDate
        }).ToList();
    }
}
