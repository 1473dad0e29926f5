/*
 * Event in the MapLinkedMap category that names a second map by LinkedMapId, which ToDto wraps in
 * a MapLinkedMapEventDto.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Events;

public class MapLinkedMapEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.MapLinkedMap;
    public Guid LinkedMapId { get; set; }

    internal override BaseMapEventDto ToDto()
    {
        return new MapLinkedMapEventDto(this);
    }
}
