/*
 * Event in the MapVictim category tied to one victim by VictimId, which ToDto wraps in a
 * MapVictimEventDto.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps.Events;

public class MapVictimEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.MapVictim;
    public Guid VictimId { get; set; }

    internal override BaseMapEventDto ToDto()
    {
        return new MapVictimEventDto(this);
    }
}
