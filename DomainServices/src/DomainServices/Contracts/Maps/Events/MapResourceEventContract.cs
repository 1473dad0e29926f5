/*
 * Event in the MapResource category tied to one resource by ResourceId, which ToDto wraps in a
 * MapResourceEventDto.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Events;

public class MapResourceEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.MapResource;
    public Guid ResourceId { get; set; }

    internal override BaseMapEventDto ToDto()
    {
        return new MapResourceEventDto(this);
    }
}
