/*
 * Reacts to a changed map element by notifying every map that links to the changed map. For each
 * linking map it builds one LinkedMapElementChanged message. If the map has an editing user, the
 * message goes to that user on the map hub. It always goes to the map's current stream group on
 * the map stream hub. Sends run one after another, so a slow send delays the rest and a throwing
 * send stops the loop.
 */
using System.Threading;
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using DomainServices.Interfaces.Maps;
using DomainServices.Notifications;
using MediatR;
using Microsoft.AspNetCore.SignalR;
using MiviZo.SignalR.SiteFiltering;
using Microsoft.Extensions.Logging;
namespace MiviZo.SignalR.NotificationHandlers;

public class MapElementChangedHandler
  : INotificationHandler<MapElementChanged>
{
  private readonly IMapFacade _mapFacade;
  private readonly IMapHubService _mapHubService;
  private readonly ITopicHubContext<MapHub> _mapHubContext;
  private readonly ITopicHubContext<MapStreamHub> _mapStreamHubContext;

  public MapElementChangedHandler(IMapFacade mapFacade,
    IMapHubService mapHubService,
    ITopicHubContext<MapHub> mapHubContext,
    ITopicHubContext<MapStreamHub> mapStreamHubContext)
  {
    _mapFacade = mapFacade;
    _mapHubService = mapHubService;
    _mapHubContext = mapHubContext;
    _mapStreamHubContext = mapStreamHubContext;
  }
  
  public async Task Handle(MapElementChanged notification, CancellationToken cancellationToken)
  {
    var linkingMaps = await _mapFacade.GetLinkingMapsAsync(notification.MapId, false);
    
    foreach (var linkingMap in linkingMaps)
    {
      var linkedMapEventNotification = new LinkedMapElementChanged(linkingMap.LinkingMapId, notification);
      
      if (linkingMap.HasEditingUser)
      {
        await _mapHubContext.Clients.User(linkingMap.EditingUserId.Value.ToString()).SendAsync("linkedMapElementChanged", 
          linkedMapEventNotification);
      }

      // The stream group is looked up for each linking map, so stream viewers get the event even
      // when nobody is editing that map.
      var currentMapStreamGroupKey = _mapHubService.GetCurrentMapStreamGroupKey(linkingMap.LinkingMapId);
      await _mapStreamHubContext.Clients
        .Group(currentMapStreamGroupKey)
        .SendAsync("linkedMapElementChanged", linkedMapEventNotification);
    }
  }
}
