/*
 * Notifies logistics participants when material orders change. NotifyOrder loads one ordered
 * material with its request graph. It then picks an add, delete, state-change or update broadcast
 * to the hub subscriptions, and for non-add actions given a previous state it also emits a German
 * text message to the requester and approver roles. NotifyOrderStateChangedByRequestId loads a
 * request, derives the previous state from the new one and reuses the state-change broadcast.
 * Decline notices go only to the requester, sent in the name of a dispatch-capable role.
 */
using System.Collections.Generic;
using DomainModel.Entitites;
using DomainServices.Dto.Messages.Receivers;
using Enums;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Dto.Messages.Process;
using MediatR;
using Common.Enums.EntityEnums;
using static Common.Roles.RoleRights;

namespace Services.LogisticModule
{
    public partial class MaterialNotificationService : IMaterialNotificationService
    {
        /// <summary>
        /// Send Messages and push to LogisticsHubItem and NotificationHUB for after Order Action Create, Add, Remove, StateChange 
        /// </summary>
        public async Task NotifyOrder(Guid orderId, ActionTypeEnum actionType, MaterialOrderState? prevState = null)
        {
            // The includes load every sibling order of the same request with its material, stock
            // items and landmark, plus roles and priority, because later branches iterate all
            // orders of the request and the message text reads material and role names.
            var req = await orderedMaterialsRepository.GetAll()
                .Include(x => x.MaterialRequest).ThenInclude(m => m.OrderedMaterials).ThenInclude(p => p.PredefinedMaterial).ThenInclude(p => p.StockItems)
                .Include(x => x.MaterialRequest).ThenInclude(m => m.OrderedMaterials).ThenInclude(o => o.LandmarkObject)
                .Include(x => x.MaterialRequest).ThenInclude(r => r.RequestedMaterials)
                .Include(x => x.MaterialRequest).ThenInclude(r => r.RequesterRole)
                .Include(x => x.MaterialRequest).ThenInclude(r => r.ApproverRole)
                .Include(x => x.MaterialRequest).ThenInclude(r => r.Priority)
                .Include(x => x.LandmarkObject)
                .Include(x => x.PredefinedMaterial)
                .FirstOrDefaultAsync(x => x.Id == orderId);
            // An unknown id makes req null, so both checks yield null and the method returns
            // without notifying; orders whose landmark has no department station are skipped the
            // same way.
            if(req?.LandmarkObjectId == null || req?.LandmarkObject?.DepartmentStationId == null)
            {
                return;
            }
            var allOrders = req.MaterialRequest.OrderedMaterials.ToList();
            var changedOrderIds = new List<Guid>
            {
                orderId
            };
            // Add notifies only the Pending subscription, and it is the only call here that passes
            // false as the last argument.
            if (actionType == ActionTypeEnum.Add)
            {
                await SendOrderNotification(LogisticsHubOrderSubscription.Pending, ActionTypeEnum.Add, req.MaterialRequest, changedOrderIds, false);

                await SendOrderStatsNotification(req.MaterialRequest);
            }
            else if (actionType == ActionTypeEnum.Delete)
            {
                // Each distinct state among the request's orders gets its own notification before
                // the All subscription; orders in Pending, Pending and Delivered give two state
                // notifications plus one All.
                var currentStates = allOrders.Select(x => x.State).Distinct().ToList();
                foreach (var state in currentStates)
                {
                    await SendOrderNotification(state, ActionTypeEnum.Delete, req.MaterialRequest, changedOrderIds, true);
                }
                await SendOrderNotification(LogisticsHubOrderSubscription.All, ActionTypeEnum.Delete, req.MaterialRequest, changedOrderIds, true);
                await SendOrderStatsNotification(req.MaterialRequest);
            }
            else if (prevState != null && prevState != req.State)
            {
                // This branch runs only when a previous state is given and differs from the
                // current state; an equal previous state falls through to the update branch below.
                var changedOrderIdsForChangeNotification = new List<Guid> { orderId };
                await SendStateChangeNotifications(changedOrderIdsForChangeNotification, prevState.Value, req.MaterialRequest);
            }
            else
            {
                // Update mirrors the delete branch, one notification per distinct state, then All,
                // then stats, differing only in the action type sent.
                var allStates = allOrders.Select(x => x.State).Distinct().ToList();
                foreach (var state in allStates)
                {
                    await SendOrderNotification(state, ActionTypeEnum.Update, req.MaterialRequest, changedOrderIds, true);
                }
                await SendOrderNotification(LogisticsHubOrderSubscription.All, ActionTypeEnum.Update, req.MaterialRequest, changedOrderIds, true);
                await SendOrderStatsNotification(req.MaterialRequest);
            }
            
            // This runs after whichever branch above was taken, so delete and update actions also
            // produce a text message whenever prevState is supplied; Add never does.
            if (prevState != null && actionType != ActionTypeEnum.Add)
            {
                await SendMaterialOrderChangeMessage(req.MaterialRequest, new List<Guid> { orderId }, prevState.Value);
            }
        }

        public async Task NotifyOrderStateChangedByRequestId(
            Guid requestId,
            List<Guid> updatedOrderIds,
            MaterialOrderState newState)
        {
            var request = materialRequestRepository
                .GetAll()
                .Include(x => x.RequestedMaterials)
                    .ThenInclude(x => x.OrderedMaterials)
                        .ThenInclude(x => x.LandmarkObject)
                .Include(x => x.RequestedMaterials)
                    .ThenInclude(y => y.PredefinedMaterial)
                        .ThenInclude(p => p.StockItems)
                .Include(x => x.RequesterRole)
                .Include(x => x.Priority)
                .FirstOrDefault(x => x.Id == requestId);


            // Unlike NotifyOrder, a missing request is an error here rather than a silent return.
            if (request == null)
            {
                throw new ArgumentException("Material request not found", nameof(requestId));
            }

            // The previous state is inferred from the new one, so every id in updatedOrderIds is
            // treated as having left the same state.
            MaterialOrderState prevState = OrderedMaterial.GetPreviousState(newState);

            await SendStateChangeNotifications(updatedOrderIds, prevState, request);
        }

        private async Task SendMaterialOrderChangeMessage(MaterialRequest entity, List<Guid> orderIds, MaterialOrderState? prevState = null)
        {
            // The message text is always built from the German resources, whatever the caller's
            // culture.
            var culture = new CultureInfo("de");
            var rm = Common.Resources.Resource.ResourceManager;

            var text = $"{rm.GetString("Logistic_Message_OrderStateChange", culture)}{Environment.NewLine}";
            // A missing body resource falls back to an empty format string, so the header is sent
            // without request details.
            text += string.Format(rm.GetString("Logistic_Message_RequestBody", culture) ?? "",
                entity.DeliveryAddress, entity.DeliveryZipCode, entity.DeliveryCity, entity.RequestedBy, entity.RequesterContact, entity.Comment
                );
            var landmark = "";
            // Only orders whose ids were passed get a line; landmark keeps the landmark name of
            // the last listed order and becomes the sender text.
            var changedOrder = entity.OrderedMaterials.Where(x => orderIds.Contains(x.Id)).ToList();
            changedOrder.ForEach(m =>
            {
                // The previous-state label is the same for every line, since one prevState applies
                // to all listed orders.
                string prev = prevState != null ? rm.GetString($"Logistic_Order_{prevState.Value}", culture) ?? "" : "";
                
                var state = rm.GetString($"Logistic_Order_{m.State}", culture);
                text += $"{Environment.NewLine}{m.PredefinedMaterial?.Name}: {m.DeliveredQuantity.GetValueOrDefault()}/{m.OrderedQuantity} {m.PredefinedMaterial?.UnitOfMeasure} {prev} => {state}";
                landmark = m.LandmarkObject?.Name;
            });
            // With a department station the receiver is scoped to that station and the request's
            // mission; without one it is addressed by role only.
            var requester = entity.DepartmentStationId == null ? new RoleMessageReceiverDto(entity.RequesterRoleId, entity.RequesterRole.Name, false) :
                new RoleMessageReceiverDto(entity.RequesterRoleId, entity.DepartmentStationId.Value, entity.RequesterRole.Name, false)
                {
                    MissionId = entity.MissionId,
                };

            // ApproverRoleId must be set, because .Value throws InvalidOperationException when it
            // is null.
            var approver = entity.ApproverDepartmentStationId == null ? new RoleMessageReceiverDto(entity.ApproverRoleId.Value, entity.ApproverRole?.Name, true) :
                new RoleMessageReceiverDto(entity.ApproverRoleId.Value, entity.ApproverDepartmentStationId.Value, entity.ApproverRole.Name, true)
                {
                    MissionId = entity.MissionId,
                };

            var senderDto = new MessageSenderDto
            {
                Text = landmark,
            };

            // Both messages share one group key, so requester and approver copies of this change
            // belong to the same group.
            var groupKey = Guid.NewGuid();
            await EmitMessage(entity.MissionId, text, requester, senderDto, groupKey);

            //as requester and approver can be the same role
            //in such case they will get message just once
            if (approver.RoleId != requester.RoleId)
            {
                await EmitMessage(entity.MissionId, text, approver, senderDto, groupKey);
            }
        }

        public async Task SendMaterialRequestDeclinedNotification(MaterialRequest entity, string reason)
        {
            var receiver = entity.DepartmentStationId == null ?
                new RoleMessageReceiverDto(entity.RequesterRoleId, entity.RequesterRole.Name, false) :
                new RoleMessageReceiverDto(entity.RequesterRoleId, entity.DepartmentStationId.Value, entity.RequesterRole.Name, false) { MissionId = entity.MissionId };

            var userSession = await userSessionManager.GetCurrentUserSession();
            // Picks the role with the Dispatch bit whose LogisticsRights value is lowest; if no
            // role has that bit, role is null and reading role.Id throws.
            var role = await roleRepository.GetAll().Where(x => (x.LogisticsRights & (int)ELogisticsRights.Dispatch) != 0).OrderBy(x => x.LogisticsRights).FirstOrDefaultAsync();
            var sender = new MessageSenderDto
            {
                RoleId = role.Id,
                DepartmentId = userSession.DepartmentStationId,
                Text = role.Name,
                MissionId = entity.MissionId
            };

            var rm = Common.Resources.Resource.ResourceManager;
            var text = $"{rm.GetString("Logistic_Message_Declined", new CultureInfo("de"))}{Environment.NewLine}";
            text += reason;

            // The decline goes out with a null group key and only to the requester, not the
            // approver.
            await EmitMessage(entity.MissionId, text, receiver, sender, null);
        }
    }
}
