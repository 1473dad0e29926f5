using System;
using System.Threading.Tasks;
using MiviZo.SignalR.Abstracts.TopicHandlers;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using Contracts.LogisticModule;
using Contracts.LogisticModule.signalR;
using Enums;
using Enums.EntityEnums;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends logistics changes to the "/central/logistic/..." groups that LogisticHubBaseTopicHandler
/// lets clients join; the group names come from LogisticTopicHelper, so both sides agree.
/// </summary>
public class LogisticsClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : Interfaces.Notifiers.ILogisticsClientNotifier
{
  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task NotifyMaterialRequest(LogisticsHubMaterialRequestSubscription subscription, Guid? departmentId,
    LogisticsChangeNotification<MaterialRequestContract> dto)
  {
    // Clients of the whole mission and, when the request has one, clients of its department get
    // the change.
    await _hubContext.Clients.Group(LogisticTopicHelper.GetMaterialRequestTopic(dto.Data.MissionId, subscription))
      .SendAsync("materialRequestChanged", dto);

    if (departmentId.HasValue)
    {
      await _hubContext.Clients.Group(LogisticTopicHelper.GetMaterialRequestTopic(dto.Data.MissionId, subscription, departmentId))
        .SendAsync("materialRequestChanged", dto);
    }
  }

  public async Task NotifyPredefinedMaterial(LogisticsChangeNotification<PredefinedMaterialContract> dto)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetPredefinedMaterialTopic())
      .SendAsync("predefinedMaterialChanged", dto);
  }

  public async Task NotifyStock(LogisticsChangeNotification<MaterialStockContract> contract)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetStockTopic(contract.Data.LandmarkObjectId))
      .SendAsync("stockChanged", contract);
  }

  public async Task NotifyInventory(Guid? departmentId, LogisticsChangeNotification<MaterialInventoryContract> dto)
  {
    // Inventory groups exist per department only.
    if (!departmentId.HasValue)
      return;

    await _hubContext.Clients.Group(LogisticTopicHelper.GetInventoryTopic(departmentId.Value))
      .SendAsync("inventoryChanged", dto);
  }

  public async Task NotifyMaterialRequestStats(Guid missionId, Guid? departmentStationId, LogisticsChangeNotification<GetMaterialRequestStatsContract> dto)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetMaterialRequestStatsTopic(missionId, departmentStationId))
      .SendAsync("materialRequestStatsChanged", dto);
  }

  public async Task NotifyOrganogramOrder(Guid organogramAreaId, MaterialOrderState state, LogisticsChangeNotification<MaterialInventoryContract> dto)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetOrganogramOrderTopic(organogramAreaId, state))
      .SendAsync("organogramOrderChanged", dto);
  }

  public async Task NotifyAvailableMaterialsForDepartment(Guid organogramAreaId, LogisticsChangeNotification<MaterialInventoryContract> dto)
  {
    // Available materials concern the organogram area whatever order state its clients watch.
    var topics = Enum.GetValues<MaterialOrderState>()
      .Select(state => LogisticTopicHelper.GetOrganogramOrderTopic(organogramAreaId, state))
      .ToArray();

    await _hubContext.Clients.Groups(topics).SendAsync("availableMaterialsChanged", dto);
  }

  public async Task NotifyMaterialOrderStatsForLandmark(Guid landmarkObjectId, LogisticsChangeNotification<GetMaterialOrderStatsContract> dto)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetMaterialOrderStatsTopic(landmarkObjectId))
      .SendAsync("materialOrderStatsChanged", dto);
  }

  public async Task NotifyMaterialOrderStatsForDepartment(Guid departmentId, LogisticsChangeNotification<GetMaterialOrderStatsContract> dto)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetMaterialOrderStatsTopic(departmentId))
      .SendAsync("materialOrderStatsChanged", dto);
  }

  public async Task NotifyMaterialOrderForDepartment(Guid departmentId, LogisticsHubOrderSubscription subscription,
    LogisticsChangeNotification<MaterialRequestContract> dto)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetOrderTopic(departmentId, subscription))
      .SendAsync("materialOrderChanged", dto);
  }

  public async Task NotifyMaterialOrderForLandmark(Guid landmarkObjectId, LogisticsHubOrderSubscription subscription,
    LogisticsChangeNotification<MaterialRequestContract> dto)
  {
    await _hubContext.Clients.Group(LogisticTopicHelper.GetOrderTopic(landmarkObjectId, subscription))
      .SendAsync("materialOrderChanged", dto);
  }
}
