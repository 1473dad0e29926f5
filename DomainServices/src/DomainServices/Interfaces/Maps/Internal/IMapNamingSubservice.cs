/*
 * Checks and adjusts the name of a map being created, and tests whether a name is unique within a
 * mission.
 */
using DomainServices.Contracts.Maps;

namespace DomainServices.Interfaces.Maps.Internal;

internal interface IMapNamingSubservice
{
    Task<string> CheckAndAdjustMapName(CreateMapContract contract, bool mapFromSynchronization = false, DateTime? createdDate = null);

    Task<bool> IsMapNameUniqueAsync(Guid missionId, string mapName);
}
