using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using Contracts.Missions;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Missions;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Templates.Mission;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.AppSettings.Types;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Missions;
using MiviZo.Controllers.Templates;
using static Common.Consts;

namespace Backend.Tests.Controllers;

/// <summary>
/// Mission jobs through the program's controllers (behind the licence filter). Creating a mission
/// needs a licence and stops there by design, so the missions these jobs start from are inserted
/// as test data.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class MissionControllerTests(RestApiHostFixture host)
{
    private static T Body<T>(IActionResult result) => (T)Assert.IsType<OkObjectResult>(result).Value;

    private static Mission NewMission(string description, MissionCategoryEnum category) =>
        new() { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = category, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow, AlarmKeyword = description };

    private static DataEntitiesContext Context(IServiceScope scope) =>
        scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();

    [Fact]
    public async Task Missions_become_templates_and_a_simulation_template_runs_into_a_mission_with_its_events()
    {
        using var scope = await host.NewSignedInRequest();
        var context = Context(scope);
        var first = NewMission("Flood " + Guid.NewGuid().ToString("N")[..6], MissionCategoryEnum.Mission);
        var second = NewMission("Storm " + Guid.NewGuid().ToString("N")[..6], MissionCategoryEnum.Mission);
        var simulation = NewMission("Drill", MissionCategoryEnum.MissionTemplate);
        simulation.SimulationStartDate = new DateTime(2026, 3, 1, 8, 0, 0, DateTimeKind.Utc);
        context.Mission.AddRange(first, second, simulation);
        context.Set<SimulationWeather>().Add(new SimulationWeather { MissionId = simulation.Id, WeatherSettingsJson = "{}", DateCreated = DateTime.UtcNow });
        foreach (var hour in new[] { 9, 10 })
        {
            context.Set<SimulationEvent>().Add(new SimulationEvent { MissionId = simulation.Id, Title = "Event " + hour, DateCreated = DateTime.UtcNow, StartDate = new DateTime(2026, 3, 1, hour, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2026, 3, 1, hour, 30, 0, DateTimeKind.Utc) });
        }
        await context.SaveChangesAsync();

        // TemplateController.AddMissionTemplate goes on to clone the maps, which reads the licence
        // (UserMapPermissionsService.IsUserMapsCountAllowed) and stops there: the mission copy
        // before it is made by the template subservice behind the controller.
        var created = new List<Guid>();
        foreach (var mission in new[] { first, second })
        {
            created.Add((await scope.ServiceProvider.GetRequiredService<IMissionTemplateSubservice>().CreateMissionTemplate(mission.Id, new ClonedEntityDto())).Id);
        }
        var listed = Body<GetTemplatesContract>(await ActivatorUtilities.CreateInstance<TemplateController>(scope.ServiceProvider).GetMissionTemplates(new ListIdsContract { Ids = created })).Templates;
        Assert.Equal([first.AlarmKeyword, second.AlarmKeyword], listed.OrderBy(t => created.IndexOf(t.Id)).Select(t => t.Name));

        // Maps are left out of the run for the same licence stop.
        var run = Body<AddOperationResultContract>(await ActivatorUtilities.CreateInstance<MissionSimulationController>(scope.ServiceProvider)
            .Run(simulation.Id, new RunSimulationContract { StartDateTime = simulation.SimulationStartDate.Value.AddDays(1), Organogram = true, Resources = true, CrmShifts = true }));
        Assert.True(run.Success, run.Message);
        var copy = await Context(scope).Mission.AsNoTracking().SingleAsync(m => m.Id == run.Id);
        Assert.Equal(MissionCategoryEnum.Simulation, copy.MissionCategory);
        var events = await Context(scope).Set<SimulationEvent>().AsNoTracking().Where(e => e.MissionId == run.Id).OrderBy(e => e.StartDate).ToListAsync();
        Assert.Equal([new DateTime(2026, 3, 2, 9, 0, 0, DateTimeKind.Utc), new DateTime(2026, 3, 2, 10, 0, 0, DateTimeKind.Utc)], events.Select(e => e.StartDate.Value));
    }

    [Fact]
    public async Task State_history_is_read_for_the_given_mission_newest_first_up_to_count()
    {
        using var scope = await host.NewSignedInRequest();
        var context = Context(scope);
        var watched = NewMission("Watched", MissionCategoryEnum.Mission);
        var other = NewMission("Other", MissionCategoryEnum.Mission);
        context.Mission.AddRange(watched, other);
        var start = DateTime.UtcNow.AddHours(-3);
        var states = new[] { (watched, MissionStateEnum.Active, 0), (watched, MissionStateEnum.Alarmed, 1), (watched, MissionStateEnum.Active, 2), (other, MissionStateEnum.Alarmed, 3) };
        foreach (var (mission, state, hour) in states)
        {
            context.Set<MissionHistory>().Add(new MissionHistory { MissionId = mission.Id, MissionField = MissionFieldEnum.MissionState, Value = state.ToString(), UserId = UsersIds.AdministratorId, DateCreated = start.AddHours(hour) });
        }
        await context.SaveChangesAsync();
        var missions = ActivatorUtilities.CreateInstance<MissionsController>(scope.ServiceProvider);

        var history = Body<List<MissionStateHistoryContract>>(await missions.GetMissionStateHistory(watched.Id, 2));
        Assert.Equal([MissionStateEnum.Active, MissionStateEnum.Alarmed], history.Select(h => h.MissionState));
        Assert.Equal(MissionStateEnum.Alarmed, Assert.Single(Body<List<MissionStateHistoryContract>>(await missions.GetMissionStateHistory(other.Id, 5))).MissionState);
    }

    [Fact]
    public async Task Editing_a_mission_stores_a_max_time_given_in_hours_in_minutes()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = NewMission("Gas leak", MissionCategoryEnum.Els);
        var context = Context(scope);
        context.Mission.Add(mission);
        await context.SaveChangesAsync();

        // As a repeated ELS import of the mission edits it, with the hours that its creation takes.
        var edited = await scope.ServiceProvider.GetRequiredService<IMissionSubservice>().EditMission(new AddEditMissionDto
        {
            Id = mission.Id, Keyword = mission.AlarmKeyword, MissionCategory = MissionCategoryEnum.Els, MissionState = MissionStateEnum.Active, StartDate = mission.StartDate, MaxTimeFire = 2,
        });

        Assert.True(edited.Success, edited.Message);
        Assert.Equal(120, (await Context(scope).Mission.AsNoTracking().SingleAsync(m => m.Id == mission.Id)).MaxTimeFireInMinutes);
    }

    [Fact]
    public async Task Count_based_els_cleanup_deletes_the_oldest_untaken_missions_beyond_the_limit()
    {
        using var scope = await host.NewSignedInRequest();
        var context = Context(scope);
        var stale = NewMission("Stale alarm", MissionCategoryEnum.Els);
        var live = NewMission("Live alarm", MissionCategoryEnum.Els);
        stale.StartDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        live.StartDate = DateTime.UtcNow.AddDays(1);
        context.Mission.AddRange(stale, live);
        await context.SaveChangesAsync();
        var untaken = await context.Mission.CountAsync(m => m.MissionCategory == MissionCategoryEnum.Els && !m.IsElsTakenover);
        var settings = scope.ServiceProvider.GetRequiredService<IAppSettingsProvider>();
        var before = await settings.GetValueAsync(x => x.ElsCleanerSettings);
        await settings.SetValueAsync(x => x.ElsCleanerSettings, new ElsCleanerSettings { BasedOnTimeEnabled = false, ElsMissionsLimit = untaken - 1, MaxNumberOfEntriesThatCanBeDeleted = 10 });

        // One mission over the limit: the one started longest ago goes.
        await scope.ServiceProvider.GetRequiredService<IElsCleanerAgentJob>().Run();
        await settings.SetValueAsync(x => x.ElsCleanerSettings, before);

        var left = await Context(scope).Mission.AsNoTracking().Where(m => m.Id == stale.Id || m.Id == live.Id).Select(m => m.Id).ToListAsync();
        Assert.Equal([live.Id], left);
    }
}
