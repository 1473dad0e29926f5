/*
 * Pushes material-request, stock and asset changes to connected clients over SignalR through the
 * notification manager. A new request is mapped to a MaterialRequest and sent to three audiences:
 * the request's own area, departments whose roles grant CanReadMaterialsRecord under the
 * landmark's parent, and that parent's sub-departments. Request-state and stock changes notify the
 * area and then go through smhApp, which adds an in-app notification for pending requests and one
 * message per SMHApp id name. Asset changes are sent together with the material loaded from the
 * repository.
 */
using Common.Roles;
using MiviZo.Infrastructure.UserSession.Models;
using DomainModel;
using DomainModel.Entitites;
using Enums.EntityEnums;
using Contracts.LogisticModule;
using Enums;
using Interfaces.LogisticModule;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace Services.LogisticModule;

public partial class MaterialNotificationService : IMaterialNotificationService
{
    //AdminPanel
    public async Task SendRequestNotificationAsync(Material material, OrderedMaterial orderedMaterial, Stock stock)
    {
        // Each .Value on a nullable id throws InvalidOperationException when the id is null, so
        // callers must fill the area, mission, landmark parent and site before calling.
        var subscribeId = ClientSubscriptions.GetAreaSubscriptionId<SignalrIds.Umms>(orderedMaterial.OrganogramAreaId!.Value);

        //send to admin panel of organogramArea
        await _signalrClient!.Notify.NotificationManager.SendMaterialNotificationAsync(subscribeId, DomainModel.ContractMapper.Map<MaterialRequest>((orderedMaterial, stock)));

        // The role lookup is keyed on the landmark's parent, not on the request's own area.
        var materialsOrganogramArea = GetDepartmentsWithMatchingRoles(orderedMaterial.MissionId!.Value, ELogisticsRights.CanReadMaterialsRecord, orderedMaterial.LandmarkObject!.ParentId!.Value, orderedMaterial.SiteId!.Value);

        //send to admin panel of parent of organogramArea
        await _signalrClient!.Notify.NotificationManager.SendMaterialNotificationAsync(materialsOrganogramArea.Select(x => ClientSubscriptions.GetOrganogramAreaSubscriptionRoleId(x, this).SubscriptionId).ToList(), DomainModel.ContractMapper.Map<MaterialRequest>((orderedMaterial, stock)));

        // Sub-departments also come from the landmark's parent, so the third send reaches that
        // parent's children.
        var subDepartments = await _operationalAreaService.GetSubDepartmentIdsAsync(orderedMaterial.LandmarkObject!.ParentId!.Value);

        //send to admin panel of children of organogramArea
        await _signalrClient!.Notify.NotificationManager.SendMaterialNotificationAsync(subDepartments.Select(x => ClientSubscriptions.GetOrganogramAreaSubscriptionRoleId(x, this).SubscriptionId).ToList(), DomainModel.ContractMapper.Map<MaterialRequest>((orderedMaterial, stock)));
    }

    //RequestForm
    public async Task NotifyRequestStateChangeAsync(OrderedMaterial orderedMaterial)
    {
        var subscribeId = ClientSubscriptions.GetAreaSubscriptionId<SignalrIds.Umms>(orderedMaterial!.OrganogramAreaId!.Value);

        // The RequestForm enum name is prefixed to the area subscription id, which limits the
        // target to request-form clients of that area.
        var canSendToId = SignalrIds.Umms.RequestForm.ToString() + subscribeId;

        var message = DomainModel.ContractMapper.Map<MaterialRequest>(orderedMaterial);

        await _signalrClient!.Notify.NotificationManager.OnMaterialOrderChangedAsync(message, canSendToId);
        // smhApp runs only after the form notification has been awaited.
        await smhApp(orderedMaterial.OrganogramAreaId!.Value, orderedMaterial.PredefinedMaterialId!.Value, orderedMaterial.OrderedMaterialState!.Value, orderedMaterial);
    }

    //StockAccounting
    public async Task NotifyStockIncreaseOrDecreaseAsync(OrderedMaterial orderedMaterial) 
    {
        var materialRequest = DomainModel.ContractMapper.Map<MaterialRequest>(orderedMaterial);
        // Stock changes go to the plain area subscription id, without a form prefix.
        await _signalrClient.Notify.NotificationManager.OnStockIncreaseOrDecreaseAsync(materialRequest, ClientSubscriptions.GetAreaSubscriptionId<SignalrIds.Umms>(orderedMaterial.OrganogramAreaId!.Value));
        await smhApp(orderedMaterial!.OrganogramAreaId!.Value, orderedMaterial!.PredefinedMaterialId!.Value, orderedMaterial.OrderedMaterialState!.Value, orderedMaterial);
    }

    //OTS
    public async Task NotifyAssets(AssetMaterialRequest assetMaterialRequest)
    {
        var materialRequest = DomainModel.ContractMapper.Map<AssetMaterialRequest>(assetMaterialRequest);
        // The material is looked up by the request's PredefinedMaterialId so it can be sent
        // alongside the mapped request.
        var material = await _repository.GetEntityByIdAsync<Material>(assetMaterialRequest.PredefinedMaterialId);

        await _signalrClient.Notify.NotificationManager.OnAssetStateChangeAsync(materialRequest, material);
    }

    private async Task smhApp(Guid departmentId, Guid materialId, MaterialOrderState requestState, OrderedMaterial orderedMaterial)
    {
        // Only pending requests create an in-app notification; the loop below runs for every
        // state.
        if (requestState == MaterialOrderState.Pending)
        {
            await _inAppNotificationHelper.SendRequestNotificationAsync(DomainModel.ContractMapper.Map<MaterialRequest>(orderedMaterial));
        }
        foreach (var item in Enum.GetNames(typeof(SignalrIds.SMHApp)))
        {
            // The target id is the enum member name followed directly by the department Guid's
            // string form.
            var canSendToId = item + departmentId;
            // The context is fetched on each pass and the same lookups repeat per SMHApp name.
            var Context = SMH.Domain.MaterialMonitoringContext.GetContext();
            SMH.Domain.Models.Contracts.MaterialRequest materialRequest = new(orderedMaterial,
                    Context.Material.FirstOrDefault(x => x.Id == materialId),
                    Context.Region.FirstOrDefault(x => x.Id == Context.Department.FirstOrDefault(d => d.Id == departmentId)!.RegionId));
            await _signalrClient!.Notify.NotificationManager.OnMaterialRequestAsync(materialRequest, canSendToId);
        }
    }

}
