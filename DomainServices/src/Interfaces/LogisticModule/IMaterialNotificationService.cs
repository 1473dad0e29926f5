/*
 * Sends notifications about predefined materials, stock, material requests and orders. Most
 * methods are keyed by an id and an action type, optionally with the previous state.
 */
namespace Interfaces.LogisticModule
{
    using DomainModel.Entitites;
    using DomainServices.Interfaces.Synchronization;
    using Common.Enums.EntityEnums;
    using Enums.EntityEnums;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IMaterialNotificationService
    {
        Task NotifyPredefinedMaterial(Guid predefinedMaterialId, ActionTypeEnum actionType);
        /// <summary>
        /// existing may carry the prior Stock entity; it defaults to null.
        /// </summary>
        Task NotifyStock(Guid stockId, ActionTypeEnum actionType, Stock existing = null);
        Task NotifyMaterialRequest(Guid requestId, ActionTypeEnum actionType, MaterialRequestState? previousState = null, string messageText = null);
        Task NotifyAddedOrders(Guid materialRequestId);
        Task NotifyOrder(Guid orderId, ActionTypeEnum actionType, MaterialOrderState? prevState = null);
        /// <summary>
        /// Takes the previous state, mission id and optional department station id explicitly,
        /// alongside the request id.
        /// </summary>
        Task NotifyMaterialRequestDelete(Guid requestId, MaterialRequestState previousState, Guid missionId, Guid? departmentStationId);
        Task SendMaterialRequestDeclinedNotification(MaterialRequest existingRequest, string reason);
        /// <summary>
        /// Takes the request id, the ids of the updated orders, and one state for all of them.
        /// </summary>
        Task NotifyOrderStateChangedByRequestId(Guid requestId, List<Guid> updatedOrderIds, MaterialOrderState state);
        Task NotifyOrganogramOrder(Guid organogramAreaId, Guid predefinedMaterialId, MaterialOrderState state);
        /// <summary>
        /// Pairs each ordered material with its stock entry for the named landmark.
        /// </summary>
        Task SendRequirementsMessage(string landmarkName,
            List<(OrderedMaterial orderedMaterial, Stock stockExists)> requirementsNeeded);
    }
}
