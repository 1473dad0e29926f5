/*
 * Declares an empty hub that inherits all behavior from AnonymousHub.
 */
using MiviZo.SignalR.Abstracts;

namespace MiviZo.SignalR.Hubs;

public class OfflineHub : AnonymousHub
{
}
