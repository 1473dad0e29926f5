/*
 * Creates mission checklists from templates whose keyword appears inside the mission's keyword.
 * The license is read first: its flags decide whether templates are filtered by department station
 * and whether the department and roles are copied onto each new checklist. The database query
 * narrows the templates by the keyword-match flag and the department rule. The keyword comparison
 * then runs in memory. Each remaining template's JSON items are deserialized and added through the
 * mission checklist service one at a time, with fresh ids and all items unchecked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Mission.CheckLists;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Security.Licenses;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DomainServices.Services.MissionServices;
public class MissionCheckListInitializationService : IMissionCheckListInitializationService
{
    private readonly IRepository<CheckList> checkListRepository;
    private readonly IMissionCheckListService missionCheckListService;
    private readonly ILicenseManager licenseManager;

    public MissionCheckListInitializationService(
        IRepository<CheckList> checkListRepository,
        IMissionCheckListService missionCheckListService,
        ILicenseManager licenseManager)
    {
        this.checkListRepository = checkListRepository;
        this.missionCheckListService = missionCheckListService;
        this.licenseManager = licenseManager;
    }

    /// <inheritdoc/>
    public async Task InitializeForMission(Guid missionId, string keyword, Guid? departmentStationId)
    {
        var license = await licenseManager.GetLicense();
        string missionKeyword = keyword?.ToLowerInvariant() ?? string.Empty;
        var query = this.checkListRepository.GetAll()
            .Include(cl => cl.Roles)
            .Include(cl => cl.DepartmentStations)
            .Where(cl => cl.AddOnMissionKeywordMatch);

        if (license.Features.ChecklistsAssignToDepartment)
            query = query.Where(cl => cl.DepartmentStations.Count == 0 || departmentStationId != null && cl.DepartmentStations.Any(d => d.Id == departmentStationId));

        // The containment runs from mission to template: the mission keyword "Fire Alarm" lowers
        // to "fire alarm" and matches a template keyword "ALARM", but not "fire alarm east".
        // Templates with blank keywords are skipped.
        var templates = (await query.ToListAsync())
            .Where(cl => !string.IsNullOrWhiteSpace(cl.MissionKeyword)
                         && missionKeyword.Contains(cl.MissionKeyword!.ToLowerInvariant()))
            .ToList();

        foreach (var template in templates)
        {
            // The template stores its items as a JSON string in CheckListItemsJsonContract shape.
            var items = JsonConvert.DeserializeObject<CheckListItemsJsonContract>(template.Items);

            var contract = new MissionCheckListAddEditContract
            {
                CheckListId = template.Id,
                Name = template.Name,
                DepartmentStationId = license.Features.ChecklistsAssignToDepartment ? departmentStationId : null,
                Description = template.Description,
                MissionKeywords = keyword,
                MissionId = missionId,
                RoleIds = license.Features.ChecklistsAssignToRoles ? template.Roles?.Select(r => r.Id).ToList() ?? new() : new(),
                Items = items.Items.Select(i => new MissionChecklistItemContract
                {
                    Id = Guid.NewGuid(),
                    Name = i.Name,
                    IsChecked = false
                })
                .ToList()
            };

            // Templates are added one at a time, in the order the list returned them.
            await this.missionCheckListService.Add(contract);
        }
    }
}
