/*
 * Sends map overtaking request, allow, deny and cancel notifications plus an access-revoked
 * notification, each carrying a MapEventNotification.
 */
using DomainServices.Notifications.Maps.Access;

namespace DomainServices.Interfaces.Notifiers;

public interface IMapClientNotifier
{
    Task SendMapOvertakingAllowed(MapEventNotification notification);
    Task SendMapOvertakingDenied(MapEventNotification notification);
    Task SendMapOvertakingCanceled(MapEventNotification notification);
    Task SendMapOvertakingRequested(MapEventNotification notification);

    Task SendMapAccessRevoked(MapEventNotification notification);
}
