/*
 * Map-level event with no extra fields, which ToDto wraps in a MapEventDto.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps.Events;

public class MapEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.Map;

    internal override BaseMapEventDto ToDto()
    {
        return new MapEventDto(this);
    }
}
