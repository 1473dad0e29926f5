/*
 * Resource-layer event that reports the MapLayer category and converts through MapLayerEventDto,
 * carrying only the base fields.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps.Events;

public class MapResourceLayerEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.MapLayer;

    internal override BaseMapEventDto ToDto()
    {
        return new MapLayerEventDto(this);
    }
}
