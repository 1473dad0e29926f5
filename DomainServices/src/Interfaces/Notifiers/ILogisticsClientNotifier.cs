/*
 * Declares client notifications for logistics changes. Each one wraps its payload in a
 * LogisticsChangeNotification of the matching contract type. Calls are scoped by the ids they
 * take: department, mission with an optional department station, organogram area, or landmark
 * object. Material requests and orders also take a hub subscription value.
 */
using System;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.LogisticModule.signalR;
using Enums;
using Enums.EntityEnums;

namespace Interfaces.Notifiers
{
    public interface ILogisticsClientNotifier
    {
        Task NotifyMaterialRequest(
            LogisticsHubMaterialRequestSubscription subscription,
            Guid? departmentId,
            LogisticsChangeNotification<MaterialRequestContract> dto);

        Task NotifyPredefinedMaterial(LogisticsChangeNotification<PredefinedMaterialContract> dto);

        Task NotifyStock(LogisticsChangeNotification<MaterialStockContract> contract);

        Task NotifyInventory(Guid? departmentId, LogisticsChangeNotification<MaterialInventoryContract> dto);

        Task NotifyMaterialRequestStats(Guid missionId, Guid? departmentStationId, LogisticsChangeNotification<GetMaterialRequestStatsContract> dto);

        /// <summary>
        /// Carries inventory contracts, but is keyed by organogram area and filtered by order
        /// state.
        /// </summary>
        Task NotifyOrganogramOrder(Guid organogramAreaId, MaterialOrderState state, LogisticsChangeNotification<MaterialInventoryContract> dto);

        Task NotifyAvailableMaterialsForDepartment(Guid organogramAreaId, LogisticsChangeNotification<MaterialInventoryContract> dto);

        Task NotifyMaterialOrderStatsForLandmark(Guid landmarkObjectId, LogisticsChangeNotification<GetMaterialOrderStatsContract> dto);

        Task NotifyMaterialOrderStatsForDepartment(Guid departmentId, LogisticsChangeNotification<GetMaterialOrderStatsContract> dto);

        Task NotifyMaterialOrderForDepartment(Guid departmentId, 
            LogisticsHubOrderSubscription subscription,
            LogisticsChangeNotification<MaterialRequestContract> dto);

        /// <summary>
        /// Landmark counterpart of NotifyMaterialOrderForDepartment, taking the same subscription
        /// and payload types.
        /// </summary>
        Task NotifyMaterialOrderForLandmark(Guid landmarkObjectId, LogisticsHubOrderSubscription subscription,
            LogisticsChangeNotification<MaterialRequestContract> dto);
    }
}
