/*
 * Publishes create, edit and delete events for map user settings. The edit event takes the map id
 * separately, alongside the update contract and the modification time.
 */
using DomainServices.Contracts.Maps.MapUserSettings;

namespace DomainServices.Interfaces.Maps;

public interface IMapUserSettingSynchronizationSubservice
{
    Task PublishCreateMapUserSettingEvent(MapUserSettingContract addMapUserSettingContract, DateTime dateCreated);

    Task PublishEditMapUserSettingEvent(UpdateMapUserSettingContract updateMapUserSettingContract, Guid mapId, DateTime dateModified);

    Task PublishDeleteMapUserSettingEvent(Guid mapId, Guid mapUserSettingId);
}
