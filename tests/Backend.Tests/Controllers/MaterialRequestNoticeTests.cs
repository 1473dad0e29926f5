using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.LogisticModule;
using MiviZo.Controllers.Missions;
using MiviZo.Infrastructure.UserSession.Contracts;
using Services.LogisticModule;
using static Common.Consts;

namespace Backend.Tests.Controllers;

/// <summary>
/// Material requests through their controller (behind the licence filter), by a user whose role may dispatch material
/// at the requesting station: the notices of a new, an approved and a declined request carry the request's data.
/// An administrator signs in without a station (only technical users pick one at sign-in), so the session is put at the
/// station through the session manager's own override.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class MaterialRequestNoticeTests(RestApiHostFixture host)
{
    [Fact]
    public async Task New_approved_and_declined_requests_send_notices_with_the_request_data()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var station = new DepartmentStation { Id = Guid.NewGuid(), Name = "Depot station " + tag, Abbreviation = "D" + tag };
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow, MainDepartmentStationId = station.Id };
        var role = new Role { Id = Guid.NewGuid(), Name = "Logistics " + tag, SiteId = host.SiteId, LogisticsRights = 7 };
        var symbol = new Symbol { Id = Guid.NewGuid(), SymbolName = "Depot", DateCreated = DateTime.UtcNow };
        var type = new LandmarkObjectType { Id = Guid.NewGuid(), Name = "Depot " + tag, SymbolId = symbol.Id, DateCreated = DateTime.UtcNow };
        var depot = new LandmarkObject { Id = Guid.NewGuid(), Name = "Depot " + tag, LandmarkObjectTypeId = type.Id, DepartmentStationId = station.Id, DateCreated = DateTime.UtcNow };
        var sandbags = new PredefinedMaterial { Id = Guid.NewGuid(), Name = "Sandbags " + tag, UnitOfMeasure = "pcs", DateCreated = DateTime.UtcNow };
        using (var admin = await host.NewSignedInRequest())
        {
            var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
            context.AddRange(mission, station, role, symbol, type, depot, sandbags, new RoleDepartmentStation { RoleId = role.Id, DepartmentStationId = station.Id },
                new OrganogramArea { MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Dispatch, Name = "Leitstelle" },
                new OrganogramArea { MissionId = mission.Id, Type = OrganogramAreaTypeEnum.Command, Name = "Einsatzleitung" });
            await context.SaveChangesAsync();
            await admin.ServiceProvider.GetRequiredService<IRoleConfigurationManager>().RefreshRoleConfigurations(notifyClients: false);
            await admin.ServiceProvider.GetRequiredService<IUserService>().Add(new UserFormInputContract
            {
                Initials = "L" + tag, Name = "Logistician", Password = "Logistics-1", IsPasswordChanged = true, TypeOfUserEnum = TypeOfUserEnum.Administrator,
                Roles = [new RoleInputContract { Id = role.Id, IsSelected = true, IsMain = true }],
            });
        }

        using var scope = host.NewRequest();
        using var user = await host.NewSignedInRequest(await host.SignIn(scope, "Logistics-1", "L" + tag));
        await user.ServiceProvider.GetRequiredService<IUserSessionManager>().OverrideCurrentDepartmentId(station.Id);
        // The role becomes active as the mission opens in it; the reply then reads the licence's features, and there is none.
        await Assert.ThrowsAsync<NullReferenceException>(() => ActivatorUtilities.CreateInstance<MissionsController>(user.ServiceProvider).Post(new OpenMissionContract { MissionId = mission.Id, RolesIds = [role.Id] }));
        var requests = ActivatorUtilities.CreateInstance<MaterialRequestController>(user.ServiceProvider);
        MaterialRequestContract Request(string address, string zip, string city, string by, string contact, string comment, double quantity) => new()
        {
            MissionId = mission.Id, RequesterRoleId = role.Id, DeliveryAddress = address, DeliveryZipCode = zip, DeliveryCity = city, RequestedBy = by, RequesterContact = contact, Comment = comment,
            RequestedMaterials = [new MaterialsRequestContract { PredefinedMaterialId = sandbags.Id, RequestedQuantity = quantity, RequestedDeliveryDate = DateTime.UtcNow.AddHours(2) }],
        };

        var refused = await requests.AddUpdateMaterialRequest(Request("", "21129", "Hamburg", "Mia Wolf", "0171 5550101", "Dike", 1));
        Assert.Equal("Delivery address cannot be empty.", refused.Message);
        var dike = await requests.AddUpdateMaterialRequest(Request("Deichweg 4", "21129", "Hamburg", "Mia Wolf", "0171 5550101", "Dike breach at km 3", 200));
        var shelter = await requests.AddUpdateMaterialRequest(Request("Marktplatz 1", "01067", "Dresden", "Tom Berger", "0351 555200", "Shelter wall", 40));
        Assert.True((await requests.AcceptRequest(new AcceptMaterialRequest { Id = dike.Id.Value, Orders = [new AcceptMaterialOrderContract { PredefinedMaterialId = sandbags.Id, Quantity = 200, LandmarkObjectId = depot.Id }] })).Success);
        Assert.True((await requests.DeclineRequest(shelter.Id.Value, "No sandbags left")).Success);

        var notices = await user.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get()
            .Set<Message>().Where(m => m.MissionId == mission.Id).Select(m => m.Text).ToListAsync();
        var nl = Environment.NewLine;
        const string dikeBody = "Delivery to: Deichweg 4, 21129 Hamburg; requested by: Mia Wolf (0171 5550101); comment: Dike breach at km 3";
        Assert.Contains(notices, n => n.StartsWith("New material request." + nl + dikeBody));
        Assert.Contains(notices, n => n.StartsWith("New material request." + nl + "Delivery to: Marktplatz 1, 01067 Dresden; requested by: Tom Berger (0351 555200); comment: Shelter wall"));
        Assert.Contains(notices, n => n.StartsWith("The material request was approved." + nl + dikeBody));
        Assert.Contains("The material request was declined." + nl + "No sandbags left", notices);
    }

    [Fact]
    public async Task Orders_of_one_request_in_two_different_states_each_advance_by_one_state_in_one_call()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var role = new Role { Id = Guid.NewGuid(), Name = "Logistics " + tag, SiteId = host.SiteId, LogisticsRights = 7 };
        var blankets = new PredefinedMaterial { Id = Guid.NewGuid(), Name = "Blankets " + tag, UnitOfMeasure = "pcs", DateCreated = DateTime.UtcNow };
        var request = new MaterialRequest { Id = Guid.NewGuid(), MissionId = mission.Id, RequesterUserId = UsersIds.AdministratorId, RequesterRoleId = role.Id, ApproverRoleId = role.Id, Status = MaterialRequestState.InProgress, DeliveryAddress = "Marktplatz 1", DeliveryZipCode = "01067", DeliveryCity = "Dresden", RequestedBy = "Tom Berger", RequesterContact = "0351 555200", Comment = "Shelter", DateCreated = DateTime.UtcNow };
        var requested = new RequestedMaterials { Id = Guid.NewGuid(), MaterialRequestId = request.Id, PredefinedMaterialId = blankets.Id, RequestedQuantity = 20, RequestedDeliveryDate = DateTime.UtcNow };
        OrderedMaterial Order(MaterialOrderState state) => new() { Id = Guid.NewGuid(), MaterialRequestId = request.Id, RequestedMaterialsId = requested.Id, PredefinedMaterialId = blankets.Id, OrderedQuantity = 10, State = state, RequestedDeliveryDate = DateTime.UtcNow };
        var (reserved, onTheWay) = (Order(MaterialOrderState.Reserved), Order(MaterialOrderState.Transport));
        using var admin = await host.NewSignedInRequest();
        var context = admin.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        context.AddRange(mission, role, blankets, request, requested, reserved, onTheWay);
        await context.SaveChangesAsync();

        var result = await ActivatorUtilities.CreateInstance<MaterialOrdersController>(admin.ServiceProvider)
            .ChangeOrderStateByRequestId(request.Id, [new UpdateMaterialOrderState { Id = reserved.Id }, new UpdateMaterialOrderState { Id = onTheWay.Id }]);

        Assert.True(result.Success, result.Message);
        var states = await context.Set<OrderedMaterial>().AsNoTracking().Where(o => o.MaterialRequestId == request.Id).ToDictionaryAsync(o => o.Id, o => o.State);
        Assert.Equal(MaterialOrderState.Transport, states[reserved.Id]);
        Assert.Equal(MaterialOrderState.Completed, states[onTheWay.Id]);
    }
}
