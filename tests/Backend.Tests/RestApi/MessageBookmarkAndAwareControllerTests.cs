using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Maps.Events;
using Common.Exceptions;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.RestApi.Contracts.Maps;
using MiviZo.RestApi.Contracts.Maps.Layer;
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Controllers;
using MiviZo.RestApi.FilterModels;
using static Common.Consts;

namespace Backend.Tests.RestApi;

/// <summary>
/// Message favourites, no-mission messages, map bookmarks, map object visibility and AWARE mappings through their REST
/// controllers, resolved from the program's container behind the licence filter.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class MessageBookmarkAndAwareControllerTests(RestApiHostFixture host)
{
    private static DataEntitiesContext Context(IServiceScope scope) =>
        scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();

    private static async Task<Mission> StoreMission(IServiceScope scope)
    {
        var mission = new Mission { Id = Guid.NewGuid(), CreatorUserId = UsersIds.AdministratorId, MissionState = MissionStateEnum.Active, StartDate = DateTime.UtcNow };
        var context = Context(scope);
        context.Mission.Add(mission);
        await context.SaveChangesAsync();
        return mission;
    }

    [Fact]
    public async Task Favourite_roles_of_a_message_are_changed_by_update()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var message = new Message { Id = Guid.NewGuid(), MissionId = mission.Id, Status = MessageStatusEnum.Open, Priority = MessagePriorityEnum.Normal, Text = "Favourite", TransportWay = MessageTransportWayEnum.Radio };
        Role[] roles = [new() { Id = Guid.NewGuid(), Name = "Einsatzleiter" }, new() { Id = Guid.NewGuid(), Name = "Lagedienst" }];
        var context = Context(scope);
        context.Role.AddRange(roles);
        context.Messages.Add(message);
        await context.SaveChangesAsync();
        var controller = ActivatorUtilities.CreateInstance<MessageController>(scope.ServiceProvider);

        foreach (var favourites in new Guid[][] { [roles[0].Id, roles[1].Id], [roles[1].Id] })
        {
            var result = (await controller.Update(new MessageUpdateRestApiContract { Id = message.Id, FavouriteForRoleIds = favourites }, mission.Id)).Value;

            Assert.True(result.Success, result.Message);
            Assert.Equal(favourites.Order(), (await Context(scope).MessageFavouriteForRoles.AsNoTracking().Where(f => f.MessageId == message.Id).Select(f => f.RoleId).ToListAsync()).Order());
        }
    }

    [Fact]
    public async Task No_mission_external_and_els_messages_are_added_and_listed_with_their_category()
    {
        using var scope = await host.NewSignedInRequest();
        var controller = ActivatorUtilities.CreateInstance<NoMissionMessageController>(scope.ServiceProvider);
        var added = new List<(Guid Id, RestApiMessageCategoryEnum Category)>();

        foreach (var category in new[] { RestApiMessageCategoryEnum.ExternalMessage, RestApiMessageCategoryEnum.ElsMessage })
        {
            MessageRestApiContract Contract(string text) => new() { Date = DateTime.UtcNow, Text = text, SenderName = "Leitstelle", ReceiverName = "Einsatzleitung", MessageStatus = RestApiMessageStatusEnum.Open, MessageCategory = category };
            var first = await controller.Add(Contract("Added " + category));
            var externalId = "NM-" + Guid.NewGuid().ToString("N");
            var second = (await controller.AddOrUpdate(externalId, Contract("Posted " + category))).Value;

            Assert.True(first.Success && second.Success, first.Message + second.Message);
            added.Add((first.Id.Value, category));
            added.Add((await Context(scope).Messages.Where(m => m.ExternalId == externalId).Select(m => m.Id).SingleAsync(), category));
        }

        var listed = await controller.Get(new MessageFilterModel());
        Assert.All(added, a => Assert.Equal(a.Category, listed.Single(m => m.Id == a.Id).MessageCategory));
    }

    [Fact]
    public async Task Bookmarks_of_a_map_are_listed_in_name_order()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var map = new Map { Id = Guid.NewGuid(), MissionId = mission.Id, Name = "Lagekarte" };
        var context = Context(scope);
        context.Maps.Add(map);
        await context.SaveChangesAsync();
        var controller = ActivatorUtilities.CreateInstance<MapBookmarkController>(scope.ServiceProvider);

        foreach (var name in new[] { "Wache Nord", "Brandstelle", "Sammelplatz" })
        {
            var result = await controller.Add(new MapBookmarkRestApiContract { Name = name, Latitude = 48.1, Longitude = 11.5, Zoom = 14 }, map.Id, mission.Id);
            Assert.True(result.Success, result.Message);
        }

        var bookmarks = await controller.GetAllBookmark(map.Id, mission.Id);
        Assert.Equal(new[] { "Brandstelle", "Sammelplatz", "Wache Nord" }, bookmarks.Select(b => b.Name));
    }

    [Fact]
    public async Task Object_visibility_and_portal_layers_of_a_map_are_not_saved_under_another_mission()
    {
        using var scope = await host.NewSignedInRequest();
        var mission = await StoreMission(scope);
        var other = await StoreMission(scope);
        var map = new Map { Id = Guid.NewGuid(), MissionId = mission.Id, Name = "Lagekarte" };
        var context = Context(scope);
        context.Maps.Add(map);
        await context.SaveChangesAsync();
        var controller = ActivatorUtilities.CreateInstance<MapObjectsVisibilityController>(scope.ServiceProvider);
        var contract = new MapObjectItemsContract { ClientId = Guid.NewGuid(), ObjectVisibilityOptions = [] };

        var refused = await controller.Update(contract, map.Id, other.Id);

        Assert.Equal((false, "Map not found in mission"), (refused.Success, refused.Message));
        // Under its own mission the map goes on to its editing rights, which read the licence, and there is none.
        await Assert.ThrowsAsync<ForbiddenOperationException>(() => controller.Update(contract, map.Id, mission.Id));

        var layers = ActivatorUtilities.CreateInstance<MapLayerController>(scope.ServiceProvider);
        var layer = new MapArcgisPortalLayerRestApiContract { ClientId = Guid.NewGuid(), PortalId = "portal-item-1", Type = "feature" };
        var refusedLayer = await layers.AddArcGisPortalLayer(layer, map.Id, other.Id);
        Assert.Equal((false, "Map not found in mission"), (refusedLayer.Success, refusedLayer.Message));
        await Assert.ThrowsAsync<ForbiddenOperationException>(() => layers.AddArcGisPortalLayer(layer, map.Id, mission.Id));
    }

    [Fact]
    public async Task Aware_mapping_is_added_and_renamed_by_its_telemetry_id()
    {
        using var scope = await host.NewSignedInRequest();
        var controller = ActivatorUtilities.CreateInstance<ResourceTelemetryDataController>(scope.ServiceProvider);
        var telemetryId = "AW-" + Guid.NewGuid().ToString("N");

        foreach (var name in new[] { "Tracker HLF 1", "Tracker HLF 2" })
        {
            var result = await controller.AddOrUpdateAware(new AwareRestApiContract { TelemetryId = telemetryId, Name = name });

            Assert.True(result.Success, result.Message);
            Assert.Equal(name, (await Context(scope).AwareMappings.AsNoTracking().SingleAsync(m => m.TelemetryId == telemetryId)).Name);
        }
    }
}
