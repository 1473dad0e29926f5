/*
 * Sends streaming request accepted, declined, canceled, requested and expired notifications, each
 * carrying a MapEventNotification.
 */
using DomainServices.Notifications.Maps.Access;

namespace DomainServices.Interfaces.Notifiers;

public interface IStreamRequestClientNotifier
{
    Task SendStreamingRequestAccepted(MapEventNotification notification);

    Task SendStreamingRequestDeclined(MapEventNotification notification);

    Task SendStreamingRequestCanceled(MapEventNotification notification);

    Task SendStreamingRequested(MapEventNotification notification);

    Task SendStreamingRequestExpired(MapEventNotification notification);
}
