/*
 * Builds the data for a mission's checklist report as a flat list with one row per checklist item.
 * CreateReportDataSource checks the print right and reads a mission id and an optional
 * comma-separated list of checklist ids from the parameters. It then sets the inherited Mission
 * and loads the mission's checklist states with their items. CreateReportDummyData returns rows of
 * the same shape from generated data.
 */
using Bogus;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainServices.Dto.Reports;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Services.Reports.Internal.Subservices;

public class ChecklistReportDataSourceSubservice: ReportDataSourceSubservice<ChecklistReportDto>
{
    private readonly IRepository<MissionCheckListState> missionCheckListStateRepository;
    private readonly IRepository<Mission> missionRepository;

    public override PermissionRightsEnum PrintPermition => PermissionRightsEnum.Mission_Print;

    public ChecklistReportDataSourceSubservice(IServiceProvider serviceProvider) : base(serviceProvider)
    {
        // With a null provider both repositories stay null, so only CreateReportDummyData can run.
        if (serviceProvider != null)
        {
            missionRepository = serviceProvider.GetService<IRepository<Mission>>()!;
            missionCheckListStateRepository = serviceProvider.GetRequiredService<IRepository<MissionCheckListState>>();
        }
    }

    public override ChecklistReportDto CreateReportDataSource(Dictionary<string, string> parameters)
    {
        // Null parameters and a missing Mission_Print right both end in
        // ForbiddenOperationException.
        if (parameters != null && CanPrint())
        {
            // A missing "missionid" key throws KeyNotFoundException, and a malformed value throws
            // FormatException.
            Guid missionId = new Guid(parameters["missionid"]);
            List<Guid> selectedChecklistIds = ParseChecklistIds(parameters);
            // Result blocks the caller until the async query has finished.
            return GetChecklists(missionId, selectedChecklistIds).Result;
        }

        throw new ForbiddenOperationException();
    }

    private static List<Guid> ParseChecklistIds(Dictionary<string, string> parameters)
    {
        // A missing or blank "checklistids" value returns an empty list, which means no filtering.
        if (parameters.TryGetValue("checklistids", out string? checklistIdsParam) &&
            !string.IsNullOrWhiteSpace(checklistIdsParam))
        {
            // For " a , ,b " trimming and dropping empties leave two entries, and any entry that
            // is not a Guid throws FormatException.
            return checklistIdsParam.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(Guid.Parse)
                .ToList();
        }
        return new List<Guid>();
    }

    private async Task<ChecklistReportDto> GetChecklists(Guid missionId, List<Guid> selectedChecklistIds)
    {
        // Mission is null when no mission has this id, and the query still runs.
        Mission = missionRepository.GetAll().FirstOrDefault(m => m.Id == missionId);
        // Include loads the items in the same query, so the loop below can read checklist.Items.
        var query = missionCheckListStateRepository.GetAll().Include(x => x.Items)
            .Where(x => x.MissionId == missionId);

        // An empty selection keeps every checklist of the mission.
        if (selectedChecklistIds.Any())
        {
            query = query.Where(x => selectedChecklistIds.Contains(x.Id));
        }

        // Sorting by name keeps each checklist's rows together and in name order.
        var checklists = await query.OrderBy(x => x.Name).ToListAsync();

        var items = new List<ChecklistReportItemDto>();
        foreach (var checklist in checklists)
        {
            // A checklist with no items still gets one row with an empty item name, so it still
            // appears in the report.
            if (checklist.Items == null || checklist.Items.Count == 0)
            {
                items.Add(new ChecklistReportItemDto
                {
                    ChecklistId = checklist.Id,
                    ChecklistName = checklist.Name,
                    ItemName = string.Empty,
                    IsChecked = false,
                    CheckMark = string.Empty
                });
            }
            else
            {
                foreach (var item in checklist.Items)
                {
                    items.Add(new ChecklistReportItemDto
                    {
                        ChecklistId = checklist.Id,
                        ChecklistName = checklist.Name,
                        ItemName = item.Name,
                        IsChecked = item.IsChecked,
                        CheckMark = item.IsChecked ? "X" : string.Empty
                    });
                }
            }
        }

        return new ChecklistReportDto { Items = items };
    }

    public override ChecklistReportDto CreateReportDummyData(Dictionary<string, string> parameters)
    {
        // The faked mission's category is then set to Mission.
        Mission = new DefaultFaker<Mission>().Generate();
        Mission.MissionCategory = MissionCategoryEnum.Mission;
        
        var checklists = new List<ChecklistReportItemDto>();
        for (int i = 1; i <= 2; i++)
        {
            var checklistId = Guid.NewGuid();
            for (int e = 1; e <= 3; e++)
            {
                // Items 1 and 3 are checked and item 2 is not, so each list's rows read X, blank,
                // X, and they share one fresh Guid.
                var isChecked = e % 2 == 1;
                checklists.Add(new ChecklistReportItemDto
                {
                    ChecklistId = checklistId,
                    ChecklistName = $"Liste{i}",
                    ItemName = $"Element{e}",
                    IsChecked = isChecked,
                    CheckMark = isChecked ? "X" : string.Empty
                });
            }
        }

        return new ChecklistReportDto { Items = checklists };
    }
}
