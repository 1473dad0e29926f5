/*
 * Map event in the MapElement category, identified by ClientId, which ToDto wraps in a
 * MapElementEventDto.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Events;

public class MapElementEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.MapElement;
    public Guid ClientId { get; set; }

    internal override BaseMapEventDto ToDto()
    {
        return new MapElementEventDto(this);
    }
}
