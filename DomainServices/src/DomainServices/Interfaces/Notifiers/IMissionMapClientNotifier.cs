/*
 * Sends mission map list changes, lost-access notices for the given users, and Cul overtaking
 * request, allow, deny and cancel notifications.
 */
using DomainServices.Contracts.Maps;
using DomainServices.Notifications.Maps.Access;

namespace DomainServices.Interfaces.Notifiers;

public interface IMissionMapClientNotifier
{
    /// <summary>
    /// map defaults to null, so callers may signal a list change without a map status.
    /// </summary>
    Task SendMapListChanged(Guid missionId, MapStatusResultContract map = null);

    Task SendLostAccessToMapNotification(Guid missionId, Guid mapId, string mapName, IEnumerable<Guid> userIdsToRemove);

    Task SendCulOvertakingRequested(MapEventNotification notification);
    Task SendCulOvertakingAllowed(MapEventNotification notification);

    Task SendCulOvertakingDenied(MapEventNotification notification);

    Task SendCulOvertakingCanceled(MapEventNotification notification);
}
