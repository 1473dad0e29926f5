/*
 * Pushes resource changes to central web hub groups. Each change goes to the shared resources
 * group, and a change tied to a department station also goes to that station's mission resource
 * group. Resource group changes go to a separate group.
 */
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using Common.Enums;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class ResourcesClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : Interfaces.Notifiers.IResourcesClientNotifier
{
  private const string resourceGroup = "/central/resources";

  private const string resourceGroupGroup = "/central/resource-group";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task ResourceChanged(ChangeEvents.ResourceChangedEvent resourceChanged)
  {
    await _hubContext.Clients.Group(resourceGroup).SendAsync("resourceChanged", resourceChanged);

    if (resourceChanged.DepartmentStationId != null)
    {
      var stationCockpit =
        $"/central/mission-resource/departmentStationId/{resourceChanged.DepartmentStationId}";

      // This is set after the first send is awaited, so the resources group gets the original
      // ActionType and only the station group gets Update. The caller's event object is changed as
      // well.
      resourceChanged.ActionType = Common.Enums.EntityEnums.ActionTypeEnum.Update;
      await _hubContext.Clients.Group(stationCockpit)
        .SendAsync("missionResourceChanged", resourceChanged);
    }
  }

  public async Task ResourceGroupChanged(ChangeEvents.ResourceChangedEvent resourceChanged)
  {
    resourceChanged.ActionType = Common.Enums.EntityEnums.ActionTypeEnum.Update;
    await _hubContext.Clients.Group(resourceGroupGroup).SendAsync("resourceGroupChanged", resourceChanged);
  }
}
