/*
 * Reports the stream access status of a map, given its id.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.Access;

internal interface IMapStreamAccessManager
{
    MapStreamAccessStatus GetStreamAccessStatus(Guid mapId);
}
