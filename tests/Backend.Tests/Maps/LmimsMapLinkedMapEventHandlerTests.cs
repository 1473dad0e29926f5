using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps.State.Storage.InMemory.Maps;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps;
using DomainServices.Services.Maps.State.Storage.InMemory.Maps.EventHandlers;
using Moq;

namespace Backend.Tests.Maps;

public class LmimsMapLinkedMapEventHandlerTests
{
    [Fact]
    public void Linked_map_added_with_its_id_is_updated_in_memory_and_layer_events_still_resolve()
    {
        var logger = new Mock<ILogger>().Object;
        var factory = new LmimsEventHandlerFactory(new ILmimsEventHandler[]
        {
            new LmimsMapLayerAddEventHandler(logger),
            new LmimsMapLinkedMapAddEventHandler(logger),
            new LmimsMapLinkedMapUpdateEventHandler(logger),
        });
        var state = new MapStateDto();
        var linkedMapId = Guid.NewGuid();
        var add = new MapLinkedMapEventContract { Id = Guid.NewGuid(), MapId = Guid.NewGuid(), LinkedMapId = linkedMapId, JsonData = "a", EventType = MapEventType.Add };
        var update = new MapLinkedMapEventContract { MapId = add.MapId, LinkedMapId = linkedMapId, JsonData = "b", EventType = MapEventType.Update };

        Assert.True(factory.Create(MapEventCategory.MapLinkedMap, MapEventType.Add).Handle(add.ToDto(), state));
        Assert.True(factory.Create(MapEventCategory.MapLinkedMap, MapEventType.Update).Handle(update.ToDto(), state));

        var linkedMap = Assert.Single(state.LinkedMaps);
        Assert.Equal(linkedMapId, linkedMap.Id);
        Assert.Equal("b", linkedMap.JsonData);
        Assert.IsType<LmimsMapLayerAddEventHandler>(factory.Create(MapEventCategory.MapLayer, MapEventType.Add));
    }
}
