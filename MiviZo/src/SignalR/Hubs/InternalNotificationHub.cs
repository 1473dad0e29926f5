using MiviZo.SignalR.Abstracts;

namespace MiviZo.SignalR.Hubs;

/// <summary>
/// Has no methods of its own. Clients only receive what is pushed through its hub context.
/// </summary>
public class InternalNotificationHub : BaseHub
{
    // Empty hub, used internally 
}
