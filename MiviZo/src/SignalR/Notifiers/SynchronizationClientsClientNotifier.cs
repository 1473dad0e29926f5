/*
 * Sends a periodic refresh signal to one central synchronization clients group on the central web
 * hub. The base class receives the hub context, the site claims provider and the security context
 * provider. This class sets NotificationTime to 5000 and supplies, in Execute, the work run on
 * each cycle.
 */
using System.Threading.Tasks;
using MiviZo.SignalR.Abstracts;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Notifiers.Base;
using DomainServices.Interfaces.HostedService;
using DomainModel.Security;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class SynchronizationClientsClientNotifier(
  ITopicHubContext<CentralWebHub> hubContext,
  IHostedServiceSiteClaimsProvider hostedServiceSiteClaimsProvider,
  ISecurityContextProvider securityContextProvider) : IntervalSitedClientNotifier<CentralWebHub>(hubContext, hostedServiceSiteClaimsProvider, securityContextProvider),
  ISynchronizationClientsClientNotifier,
  IIntervalSitedClientNotifier
{
  private const string group = "/central/synchronization-clients";
  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;
  public override int NotificationTime => 5000;

  public override async Task Execute()
  {
    // The payload is an empty object; clients react to the method name alone.
    await _hubContext.Clients
      .Group(group)
      .SendAsync("synchronization-clients-refresh", new object());
  }
}
