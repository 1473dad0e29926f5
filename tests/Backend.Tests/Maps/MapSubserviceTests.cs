using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.Events;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Security;
using DomainServices.Services.Maps.Access;
using DomainServices.Services.Maps.Internal;
using DomainServices.Services.Maps.State.Transitions;
using Framework.DataAccess.DataContext.Repositories;
using MiviZo.RestApi.Interfaces;
using MockQueryable;
using Moq;

namespace Backend.Tests.Maps;

public class MapSubserviceTests
{
    [Fact]
    public async Task Layer_maps_for_a_user_without_department_are_the_shared_maps_of_the_requested_department()
    {
        var departmentId = Guid.NewGuid();
        var shared = new Map { Id = Guid.NewGuid(), CreatorDepartmentId = departmentId, IsAccessibleInOtherDepartments = true, StreamingMode = MapStreamingMode.LiveStreaming };
        var own = new Map { Id = Guid.NewGuid(), CreatorDepartmentId = departmentId, StreamingMode = MapStreamingMode.LiveStreaming };
        var maps = new Mock<IRepository<Map>>();
        maps.Setup(r => r.GetMany(It.IsAny<Expression<Func<Map, bool>>>())).Returns(new List<Map> { shared, own }.BuildMock());

        var result = await new MapSubservice(maps.Object, null, null, null, null, null)
            .GetMissionMapsForLayersAsync(Guid.NewGuid(), Guid.NewGuid(), null, departmentId, new SortingFilterContract());

        Assert.Equal([shared.Id], result.Select(m => m.Id));
    }
}

public class MapOvertakingRequestServiceTests
{
    [Fact]
    public async Task Rejected_overtaking_request_is_removed_and_reported_as_done()
    {
        var requests = new MapOvertakingRequestsContainer();
        var request = new MapOvertakingRequestDto(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), DateTime.UtcNow.AddMinutes(1), false);
        requests.TryAdd(request.MapId, request);
        var maps = Mock.Of<IMapSubservice>(m => m.GetMapPropertiesAsync(request.MapId, false) == Task.FromResult(new MapPropertiesDto(new Map { Id = request.MapId, Name = "Harbour", Mission = new() })));
        var service = new MapOvertakingRequestService(Mock.Of<ISynchronizationSettingsService>(), Mock.Of<IEventEmitter>(), Mock.Of<IMapSessionManager>(), requests,
            Mock.Of<IMapClientNotifier>(), Mock.Of<IMissionMapClientNotifier>(), null, Mock.Of<IRepository<User>>(), maps);

        Assert.True(await service.TryRejectRequestAsync(request.MapId, request.RequestedUserId));
        Assert.False(requests.TryGetValue(request.MapId, out _));
    }

    [Fact]
    public async Task An_overtaking_response_through_the_rest_api_is_passed_to_the_overtaking_request_handler()
    {
        var mission = new Mission { Id = Guid.NewGuid(), MissionCategory = MissionCategoryEnum.Mission };
        var missions = new Mock<IRepository<Mission>>();
        missions.Setup(r => r.GetAll()).Returns(new List<Mission> { mission }.BuildMock());
        var service = new Mock<IMapRestApiService>();
        var response = new RespondMapRequestContract { IsAccepted = true };
        var mapId = Guid.NewGuid();
        service.Setup(s => s.RespondMapOvertakingRequest(response, mission.Id, mapId)).ReturnsAsync(new OperationResultContract());

        var result = await new MiviZo.RestApi.Controllers.MapController(service.Object, missions.Object, null, null).RespondMapOvertakingRequest(response, mission.Id, null, mapId);

        Assert.True(result.Success);
        service.Verify(s => s.RespondMapStreamingRequest(It.IsAny<RespondMapRequestContract>(), It.IsAny<Guid>(), It.IsAny<Guid>()), Times.Never);
    }
}

public class MapLayerEventTransitionSubserviceTests
{
    [Fact]
    public void Ordinary_layer_may_be_changed_again_or_deleted_after_a_change_but_not_changed_after_a_delete()
    {
        var layer = new MapLayerEventDto(new MapLayerEventContract { MapId = Guid.NewGuid(), ClientId = Guid.NewGuid(), LayerType = MapLayerType.UserLayer });
        var rules = new MapLayerEventTransitionSubservice();

        Assert.True(rules.IsTransitionAllowed(MapEventType.Update, MapEventType.Update, layer));
        Assert.True(rules.IsTransitionAllowed(MapEventType.Update, MapEventType.Remove, layer));
        Assert.False(rules.IsTransitionAllowed(MapEventType.Remove, MapEventType.Update, layer));
    }
}
