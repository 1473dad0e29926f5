using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Missions;
using MiviZo.Infrastructure.UserSession.Contracts;
using static Common.Consts;

namespace Backend.Tests.Controllers;

/// <summary>
/// Opening a mission in a role through the missions controller (behind the licence filter). Creating
/// a mission needs a licence, so the mission (with the command and dispatch areas a created mission
/// gets) and the role are inserted as test data.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class MissionOpenInRoleTests(RestApiHostFixture host)
{
    [Fact]
    public async Task A_mission_opens_in_a_role_and_becomes_the_current_mission_of_the_session()
    {
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionCategory = MissionCategoryEnum.Mission, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, DateCreated = DateTime.UtcNow };
        var role = new Role { Id = Guid.NewGuid(), Name = "Lead " + Guid.NewGuid().ToString("N")[..6], Functions = RoleFunctionEnum.CreatingMissions };
        using (var scope = await host.NewSignedInRequest())
        {
            var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            context.AddRange(mission, role,
                new OrganogramArea { MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Dispatch, Name = "Leitstelle" },
                new OrganogramArea { MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Command, Name = "Einsatzleitung" });
            await context.SaveChangesAsync();
            // The role is test data, so the role cache (loaded by earlier requests) is refreshed as the role service does.
            await scope.ServiceProvider.GetRequiredService<IRoleConfigurationManager>().RefreshRoleConfigurations(notifyClients: false);

            // The session takes the mission (the role removal notice reads its text resource); the
            // reply's message settings then read the licence's features (MessageService.GetConfiguration),
            // and there is no licence here.
            var missions = ActivatorUtilities.CreateInstance<MissionsController>(scope.ServiceProvider);
            await Assert.ThrowsAsync<NullReferenceException>(() => missions.Post(new OpenMissionContract { MissionId = mission.Id, RolesIds = [role.Id] }));
        }

        using (var scope = await host.NewSignedInRequest())
        {
            var session = await scope.ServiceProvider.GetRequiredService<IUserSessionManager>().GetCurrentUserSession();
            Assert.Equal(mission.Id, session.CurrentMissionId);
            Assert.Contains(session.ActiveRoles, r => r.RoleId == role.Id);
            await ActivatorUtilities.CreateInstance<MissionsController>(scope.ServiceProvider).Exit(mission.Id);
        }
    }
}
