/*
 * Event in the MapOrganogramArea category tied to one organogram area, which ToDto wraps in a
 * MapOrganogramAreaEventDto.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Events;

public class MapOrganogramAreaEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.MapOrganogramArea;
    public Guid OrganogramAreaId { get; set; }

    internal override BaseMapEventDto ToDto()
    {
        return new MapOrganogramAreaEventDto(this);
    }
}
