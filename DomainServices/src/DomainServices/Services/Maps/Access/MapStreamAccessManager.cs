/*
 * Reports stream access for a map; GetStreamAccessStatus returns Allowed for every map id,
 * whatever its argument.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Access;

namespace DomainServices.Services.Maps.Access;

internal class MapStreamAccessManager : IMapStreamAccessManager
{
    public MapStreamAccessStatus GetStreamAccessStatus(Guid mapId)
    {
        return MapStreamAccessStatus.Allowed;
    }
}
