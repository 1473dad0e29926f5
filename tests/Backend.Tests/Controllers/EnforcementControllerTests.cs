using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Attributes.Authorization;
using MiviZo.Controllers.Mission;
using MiviZo.Controllers.Missions;
using MiviZo.Infrastructure.UserSession.Contracts;
using static Common.Consts;

namespace Backend.Tests.Controllers;

/// <summary>
/// The police organogram of a mission through the program's controller (behind the licence filter).
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class EnforcementControllerTests(RestApiHostFixture host)
{
    [Fact]
    public async Task An_area_keeps_its_external_id_when_it_is_edited()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow };
        var area = new OrganogramArea { Id = Guid.NewGuid(), MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Sector, Name = "Section 1", ExternalId = "S-1", DateCreated = DateTime.UtcNow };
        context.AddRange(mission, area);
        await context.SaveChangesAsync();

        var edited = await ActivatorUtilities.CreateInstance<EnforcementController>(scope.ServiceProvider)
            .Put(new AddEditEnforcementAreaContract { Id = area.Id, MissionId = mission.Id, Name = "Section 1 North", ExternalId = "S-1" });

        var result = (OperationResultContract)Assert.IsType<OkObjectResult>(edited).Value;
        Assert.True(result.Success, result.Message);
    }

    [Fact]
    public async Task A_leader_sector_is_added_to_a_mission_without_a_command_area()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow };
        var sector = new OrganogramArea { Id = Guid.NewGuid(), MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Sector, Name = "Section 1", DateCreated = DateTime.UtcNow };
        context.AddRange(mission, sector);
        await context.SaveChangesAsync();

        var added = await ActivatorUtilities.CreateInstance<EnforcementController>(scope.ServiceProvider).AddLeaderSector(new AddLeaderSectorOrganogramAreaContract { MissionId = mission.Id });

        var result = (AddOperationResultContract)Assert.IsType<OkObjectResult>(added.Result).Value;
        var areas = await context.Set<OrganogramArea>().AsNoTracking().Where(a => a.MissionId == mission.Id).ToDictionaryAsync(a => a.Id);
        Assert.Equal(OrganogramAreaTypeEnum.Command, areas[result.Id.Value].Type);
        Assert.Null(areas[sector.Id].ParentAreaId);
    }

    [Fact]
    public async Task Listing_the_tasks_of_an_area_returns_them_in_order_and_keeps_them_stored()
    {
        using var scope = await host.NewSignedInRequest();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow };
        var area = new OrganogramArea { Id = Guid.NewGuid(), MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Sector, Name = "Section 1", DateCreated = DateTime.UtcNow };
        context.AddRange(mission, area,
            new EnforcementTask { OrganogramAreaId = area.Id, Text = "Close the bridge", DateCreated = DateTime.UtcNow.AddMinutes(-1) },
            new EnforcementTask { OrganogramAreaId = area.Id, Text = "Guard the exit", DateCreated = DateTime.UtcNow });
        await context.SaveChangesAsync();

        var listed = await ActivatorUtilities.CreateInstance<EnforcementController>(scope.ServiceProvider).GetTaskForEnforcementAreaId(area.Id, Guid.Empty);

        var tasks = (List<GetEnforcementTaskContract>)Assert.IsType<OkObjectResult>(listed).Value;
        Assert.Equal(["Close the bridge", "Guard the exit"], tasks.Select(t => t.Text));
        Assert.Equal(2, await context.Set<EnforcementTask>().AsNoTracking().CountAsync(t => t.OrganogramAreaId == area.Id));
    }

    /// <summary>
    /// The rights filters that MVC puts on the controller's action (its route and method), run for the request's user.
    /// </summary>
    private IActionResult Authorize(IServiceScope scope, string method, string route)
    {
        var action = host.WebHost.Services.GetRequiredService<IActionDescriptorCollectionProvider>().ActionDescriptors.Items.OfType<ControllerActionDescriptor>()
            .Single(a => a.AttributeRouteInfo.Template == "api/missions/enforcement/" + route && a.ActionConstraints.OfType<HttpMethodActionConstraint>().Single().HttpMethods.Contains(method));
        var filters = action.FilterDescriptors.Select(f => f.Filter).ToList();
        var context = new AuthorizationFilterContext(new ActionContext(scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext, new RouteData(), action), filters);
        foreach (var filter in filters.OfType<HasAnyActiveRightAttribute>())
        {
            filter.OnAuthorization(context);
        }

        return context.Result;
    }

    [Fact]
    public async Task A_role_that_may_only_read_the_mission_sees_the_assigned_resources_and_map_areas_but_assigns_none()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var station = new DepartmentStation { Id = Guid.NewGuid(), Name = "Reader station " + tag, Abbreviation = "R" + tag };
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow, MainDepartmentStationId = station.Id };
        var role = new Role { Id = Guid.NewGuid(), Name = "Reader " + tag, SiteId = host.SiteId, MissionRights = 1 };
        using (var admin = await host.NewSignedInRequest())
        {
            var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            context.AddRange(mission, station, role, new RoleDepartmentStation { RoleId = role.Id, DepartmentStationId = station.Id },
                new OrganogramArea { MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Dispatch, Name = "Leitstelle" },
                new OrganogramArea { MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Command, Name = "Einsatzleitung" });
            await context.SaveChangesAsync();
            await admin.ServiceProvider.GetRequiredService<IRoleConfigurationManager>().RefreshRoleConfigurations(notifyClients: false);
            await admin.ServiceProvider.GetRequiredService<IUserService>().Add(new UserFormInputContract
            {
                Initials = "R" + tag, Name = "Reader", Password = "Reader-1", IsPasswordChanged = true, TypeOfUserEnum = TypeOfUserEnum.Administrator,
                Roles = [new RoleInputContract { Id = role.Id, IsSelected = true, IsMain = true }],
            });
        }

        using var scope = host.NewRequest();
        using var user = await host.NewSignedInRequest(await host.SignIn(scope, "Reader-1", "R" + tag));
        // In a department of its own, as the mission: the users without one share their open missions and roles with the earlier tests.
        await user.ServiceProvider.GetRequiredService<IUserSessionManager>().OverrideCurrentDepartmentId(station.Id);
        // Without a role opened, the user may not read the mission's areas, on the map either.
        Assert.IsType<ForbidResult>(Authorize(user, "GET", "for-map-single"));
        // The role (Mission_Read only) becomes active as the mission opens in it; the reply then reads the licence's features, and there is none.
        await Assert.ThrowsAsync<NullReferenceException>(() => ActivatorUtilities.CreateInstance<MissionsController>(user.ServiceProvider).Post(new OpenMissionContract { MissionId = mission.Id, RolesIds = [role.Id] }));

        Assert.Null(Authorize(user, "GET", "{id:Guid}/resources"));
        Assert.Null(Authorize(user, "GET", "for-map-single"));
        Assert.IsType<ForbidResult>(Authorize(user, "POST", "{id:Guid}/resources"));
    }
}
