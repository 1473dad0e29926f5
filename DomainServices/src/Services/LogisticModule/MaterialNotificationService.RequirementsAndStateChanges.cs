/*
 * Builds and pushes logistics notifications about a material request and its ordered materials.
 * SendRequirementsMessage turns order/stock pairs into a German-language restock text and
 * addresses it to a role holding the Dispatch right. The other members fan order changes out
 * through logisticsClientNotifier. Each affected landmark, and each department returned by
 * departmentStationService, receives a MaterialRequestContract holding only the orders in its
 * scope. These go out on per-state subscriptions and again on the All subscription, and
 * ComputeStateDiffs decides which state subscriptions get a Delete, Add or Update.
 */
using System.Linq.Expressions;
using DomainModel.Entitites;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Messages;
using Enums;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;
using Contracts.LogisticModule.signalR;
using Contracts.LogisticModule;
using Common.Enums;
using Common.Enums.EntityEnums;
using static Common.Roles.RoleRights;

namespace Services.LogisticModule;

public partial class MaterialNotificationService : IMaterialNotificationService
{
    #region Send MessageContract

    /// <summary>
    /// Sends one text message covering every pair in requirementsNeeded, with the landmark name as
    /// sender text; the actual dispatch is left to EmitRequirementsMessage.
    /// </summary>
    public async Task SendRequirementsMessage(
        string landmarkName,
        List<(OrderedMaterial, Stock)> requirementsNeeded)
    {
        // Mission, department and receiver all come from the first pair's MaterialRequest only; an
        // empty list, or a first pair without a request, ends the method without sending anything.
        var entity = requirementsNeeded
            .Select(r => r.Item1.MaterialRequest)
            .FirstOrDefault();

        if (entity == null)
        {
            return;
        }

        var mission = await missionRepository
            .GetAll()
            .FirstOrDefaultAsync(x => x.Id == entity.MissionId);

        // The header names the mission by ExternalYearId when it is set, otherwise by YearId.
        var text = $"An {landmarkName} müssen folgende Materilaien, für die Mission {mission?.ExternalYearId ?? mission.YearId}, nachbestellt werden:" +
                   Environment.NewLine;

        // Each pair adds one line: material name, ordered quantity with unit, then the stock's
        // current quantity in the same unit.
        foreach (var req in requirementsNeeded)
            text +=
                $"- {req.Item1.PredefinedMaterial.Name}: " + $"{req.Item1.OrderedQuantity} " +
                $"{req.Item1.PredefinedMaterial.UnitOfMeasure}, " +
                $"aktuell verfügbar: " +
                $"{req.Item2.Quantity} " +
                $"{req.Item1.PredefinedMaterial.UnitOfMeasure}" +
                $"" +
                $"{Environment.NewLine}";

        // The bitwise test keeps roles whose LogisticsRights include the Dispatch flag. Sorting
        // ascending then picks the matching role with the numerically smallest rights value.
        var s4Role = await roleRepository.GetAll()
            .Where(x => (x.LogisticsRights & (int)ELogisticsRights.Dispatch) != 0)
            .OrderBy(x => x.LogisticsRights)
            .FirstOrDefaultAsync(); // Assume S4 has lowest rights

        // Without any role carrying the Dispatch right, there is nobody to address, so no message
        // is produced.
        if (s4Role == null)
        {
            return;
        }

        var sender = new MessageSenderDto
        {
            Text = landmarkName
        };

        // A request without a department station goes to the role as a whole. With a station, the
        // receiver is narrowed to that station and also carries the mission id.
        var receiver = !entity.DepartmentStationId.HasValue
            ? new RoleMessageReceiverDto(s4Role.Id, s4Role.Name, false)
            : new RoleMessageReceiverDto(s4Role.Id, entity.DepartmentStationId.Value, s4Role.Name, false)
            {
                MissionId = entity.MissionId
            };

        await EmitRequirementsMessage(entity.MissionId, text, receiver, sender);
    }



    /// <summary>
    /// Maps a request state to its hub subscription; any state not listed falls back to All.
    /// </summary>
    private Enums.LogisticsHubMaterialRequestSubscription GetMaterialRequestSubscription(MaterialRequestState state)
    {
        return state switch
        {
            MaterialRequestState.Open => Enums.LogisticsHubMaterialRequestSubscription.Open,
            MaterialRequestState.InProgress => Enums.LogisticsHubMaterialRequestSubscription.InProgress,
            MaterialRequestState.Declined => Enums.LogisticsHubMaterialRequestSubscription.Declined,
            MaterialRequestState.Completed => Enums.LogisticsHubMaterialRequestSubscription.Completed,
            _ => Enums.LogisticsHubMaterialRequestSubscription.All
        };
    }

    /// <summary>
    /// Maps an order state to its hub subscription. Unlike the request mapping, unlisted states
    /// fall back to Reserved, not All.
    /// </summary>
    private Enums.LogisticsHubOrderSubscription GetOrderStateSubscription(MaterialOrderState state)
        => state switch
        {
            MaterialOrderState.Reserved => Enums.LogisticsHubOrderSubscription.Reserved,
            MaterialOrderState.OnReturn => Enums.LogisticsHubOrderSubscription.OnReturn,
            MaterialOrderState.Transport => Enums.LogisticsHubOrderSubscription.Transport,
            MaterialOrderState.Completed => Enums.LogisticsHubOrderSubscription.Completed,
            MaterialOrderState.Returned => Enums.LogisticsHubOrderSubscription.Returned,
            _ => Enums.LogisticsHubOrderSubscription.Reserved
        };

    /// <summary>
    /// Wraps a request contract as a notification tagged with the MaterialOrder data type; every
    /// order-scoped send in this file uses this wrapper.
    /// </summary>
    private static LogisticsChangeNotification<MaterialRequestContract> CreateNotification(ActionTypeEnum actionType,
            MaterialRequestContract data)
        => new(LogisticsChangeNotificationDataType.MaterialOrder)
        {
            ActionType = actionType,
            Data = data
        };

    /// <summary>
    /// Same wrapper as CreateNotification, but tagged with the MaterialRequest data type.
    /// </summary>
    private static LogisticsChangeNotification<MaterialRequestContract> CreateRequestNotification(ActionTypeEnum actionType, MaterialRequestContract data)
        => new(LogisticsChangeNotificationDataType.MaterialRequest)
        {
            ActionType = actionType,
            Data = data
        };

    // Computes added/removed/unchanged state diffs for the scoped orders of a request
    private static (List<MaterialOrderState> Added, List<MaterialOrderState> Removed, List<MaterialOrderState> Unchanged)
        ComputeStateDiffs(
            IEnumerable<OrderedMaterial> scopedOrders,
            List<Guid> changedOrders,
            MaterialOrderState prevState)
    {
        // Materialized once because the sequence is enumerated twice below.
        var scopedOrdersList = scopedOrders.ToList();

        // OldStates: states of unchanged orders + prev state of changed orders (possibly deleted)
        var oldStates = scopedOrdersList
            .Where(x => !changedOrders.Contains(x.Id))
            .Select(x => x.State)
            .Append(prevState)
            .Distinct()
            .ToList();

        // New states are simply the current states of every order in scope, including the changed
        // ones.
        var newStates = scopedOrdersList
            .Select(x => x.State)
            .Distinct()
            .ToList();

        // Example: changed order A went Reserved→Transport while unchanged order B is Reserved.
        // Old states are {Reserved}, new states are {Transport, Reserved}, so removed is empty,
        // added is {Transport} and unchanged is {Reserved}. If A were alone in scope, removed
        // would be {Reserved}. A single prevState is assumed for all changed orders.
        var removedStates = oldStates.Except(newStates).ToList();
        var addedStates = newStates.Except(oldStates).ToList();
        var unchangedStates = newStates.Intersect(oldStates).ToList();

        return (addedStates, removedStates, unchangedStates);
    }

    /// <summary>
    /// Publishes a state change scope by scope: first per landmark, then per department. Scopes
    /// containing none of changedOrders are skipped, and order statistics are sent last.
    /// </summary>
    private async Task SendStateChangeNotifications(
        List<Guid> changedOrders,
        MaterialOrderState prevState,
        MaterialRequest data)
    {
        // ── Landmark-scoped ──────────────────────────────────────────────────
        var ordersByLandmark = data.OrderedMaterials
            .Where(o => o.LandmarkObjectId.HasValue)
            .GroupBy(o => o.LandmarkObjectId!.Value)
            .ToList();

        // Orders without a LandmarkObjectId belong to no landmark group and are only reached
        // through department scope.
        foreach (var group in ordersByLandmark)
        {
            var landmarkId = group.Key;
            // ComputeStateDiffs always appends prevState, so calling it for an untouched scope
            // would report changes that did not happen there.
            if (!group.Any(o => changedOrders.Contains(o.Id)))
                continue;

            var (addedStates, removedStates, unchangedStates) =
                ComputeStateDiffs(group, changedOrders, prevState);

            var contract = BuildLandmarkContract(data, group);

            // Each removed state's subscribers get a Delete, each new state's subscribers an Add,
            // and each surviving state's subscribers an Update. All of them carry the same
            // contract with every order of the landmark.
            foreach (var state in removedStates)
                await logisticsClientNotifier.NotifyMaterialOrderForLandmark(
                    landmarkId,
                    GetOrderStateSubscription(state),
                    CreateNotification(ActionTypeEnum.Delete, contract));

            foreach (var state in addedStates)
                await logisticsClientNotifier.NotifyMaterialOrderForLandmark(
                    landmarkId,
                    GetOrderStateSubscription(state),
                    CreateNotification(ActionTypeEnum.Add, contract));

            foreach (var state in unchangedStates)
                await logisticsClientNotifier.NotifyMaterialOrderForLandmark(
                    landmarkId,
                    GetOrderStateSubscription(state),
                    CreateNotification(ActionTypeEnum.Update, contract));

            // All-subscribers always get one Update per affected landmark, whatever the state diff
            // was.
            await logisticsClientNotifier.NotifyMaterialOrderForLandmark(
                landmarkId,
                LogisticsHubOrderSubscription.All,
                CreateNotification(ActionTypeEnum.Update, contract));
        }

        // ── Department-scoped ────────────────────────────────────────────────
        var allDepartmentIds = data.OrderedMaterials
            .Where(o => o.LandmarkObject?.DepartmentStationId != null)
            .Select(o => o.LandmarkObject.DepartmentStationId!.Value)
            .Distinct()
            .ToList();

        // Only orders whose LandmarkObject is loaded and has a DepartmentStationId feed this
        // lookup; the service decides which departments above those stations are notified.
        var allAffectedDepartments = await departmentStationService
            .GetAllParentDepartments(allDepartmentIds);

        foreach (var department in allAffectedDepartments)
        {
            // A department's scope is every order whose station lies among that department's
            // sub-department ids, so one order can appear in several department scopes.
            var subDepartments = await departmentStationService
                .GetAllSubDepartmentIds(department);

            var scopedOrders = data.OrderedMaterials
                .Where(x => x.LandmarkObject?.DepartmentStationId != null
                            && subDepartments.Contains(x.LandmarkObject.DepartmentStationId.Value))
                .ToList();

            if (!scopedOrders.Any(o => changedOrders.Contains(o.Id)))
                continue;

            var (addedStates, removedStates, unchangedStates) =
                ComputeStateDiffs(scopedOrders, changedOrders, prevState);

            var contract = BuildDepartmentContract(data, scopedOrders);

            // Same Delete/Add/Update/All sequence as the landmark loop, addressed by department.
            foreach (var state in removedStates)
                await logisticsClientNotifier.NotifyMaterialOrderForDepartment(
                    department,
                    GetOrderStateSubscription(state),
                    CreateNotification(ActionTypeEnum.Delete, contract));

            foreach (var state in addedStates)
                await logisticsClientNotifier.NotifyMaterialOrderForDepartment(
                    department,
                    GetOrderStateSubscription(state),
                    CreateNotification(ActionTypeEnum.Add, contract));

            foreach (var state in unchangedStates)
                await logisticsClientNotifier.NotifyMaterialOrderForDepartment(
                    department,
                    GetOrderStateSubscription(state),
                    CreateNotification(ActionTypeEnum.Update, contract));

            await logisticsClientNotifier.NotifyMaterialOrderForDepartment(
                department,
                LogisticsHubOrderSubscription.All,
                CreateNotification(ActionTypeEnum.Update, contract));
        }

        await SendOrderStatsNotification(data);
    }

    /// <summary>
    /// Contract containing the request plus only the given orders, each paired with its landmark
    /// object.
    /// </summary>
    private static MaterialRequestContract BuildLandmarkContract(
        MaterialRequest req,
        IEnumerable<OrderedMaterial> orders)
        => new(req)
        {
            RequestedMaterials = orders
                .Select(x => new GetMaterialOrderContract(x, x.LandmarkObject))
                .ToList<MaterialsRequestContract>()
        };

    /// <summary>
    /// Built exactly like the landmark contract; it is kept as a separate method for department
    /// scope.
    /// </summary>
    private static MaterialRequestContract BuildDepartmentContract(
        MaterialRequest req,
        IEnumerable<OrderedMaterial> orders)
        => new(req)
        {
            RequestedMaterials = orders
                .Select(x => new GetMaterialOrderContract(x, x.LandmarkObject))
                .ToList<MaterialsRequestContract>()
        };

    /// <summary>
    /// Sends one notification per distinct landmark that has orders in the request. A null
    /// changedOrderIds sends to every such landmark; otherwise a landmark is skipped when none of
    /// its contract items has an Id in the list.
    /// </summary>
    private async Task CreateAndSendOrderNotificationToLandmark(
        LogisticsHubOrderSubscription subscription, ActionTypeEnum actionType, MaterialRequest req,
        List<Guid>? changedOrderIds)
    {
        // Get all unique landmark IDs from the orders
        var landmarkObjectIds = req.OrderedMaterials
            .Where(o => o.LandmarkObjectId.HasValue)
            .Select(o => o.LandmarkObjectId!.Value)
            .Distinct()
            .ToList();

        foreach (var landmarkObjectId in landmarkObjectIds)
        {
            var contract = new MaterialRequestContract(req);

            // Filter orders that belong to this specific landmark
            contract.RequestedMaterials = req.OrderedMaterials
                .Where(x => x.LandmarkObjectId == landmarkObjectId)
                .Select(x => new GetMaterialOrderContract(x, x.LandmarkObject))
                .ToList<MaterialsRequestContract>();

            // Skip if this landmark has no relevant changes
            if (changedOrderIds != null
                && !contract.RequestedMaterials.Any(x => changedOrderIds.Contains(x.Id)))
                continue;

            await logisticsClientNotifier
                .NotifyMaterialOrderForLandmark(landmarkObjectId, subscription,
                    CreateNotification(actionType, contract));
        }
    }

    /// <summary>
    /// Department counterpart of the landmark sender. It uses the same parent-department lookup and
    /// sub-department scoping as SendStateChangeNotifications, and the same null-versus-list
    /// filtering as the landmark sender.
    /// </summary>
    private async Task CreateAndSendOrderNotificationToDepartments(
        LogisticsHubOrderSubscription subscription, ActionTypeEnum actionType, MaterialRequest data,
        List<Guid>? changedOrderIds)
    {
        var allDepartmentIds = data.OrderedMaterials
            .Where(o => o.LandmarkObject?.DepartmentStationId != null)
            .Select(o => o.LandmarkObject.DepartmentStationId!.Value)
            .Distinct()
            .ToList();

        var allAffectedDepartments = await departmentStationService
            .GetAllParentDepartments(allDepartmentIds);

        foreach (var department in allAffectedDepartments)
        {
            var subDepartments = await departmentStationService
                .GetAllSubDepartmentIds(department);

            var contract = new MaterialRequestContract(data);

            // Filter orders that belong to this department or its subdepartments
            contract.RequestedMaterials = data.OrderedMaterials
                .Where(x => x.LandmarkObject?.DepartmentStationId != null &&
                            subDepartments.Contains(x.LandmarkObject.DepartmentStationId.Value))
                .Select(x => new GetMaterialOrderContract(x, x.LandmarkObject))
                .ToList<MaterialsRequestContract>();

            // Skip if this department has no relevant changes
            if (changedOrderIds != null
                && !contract.RequestedMaterials.Any(x => changedOrderIds.Contains(x.Id)))
                continue;

            await logisticsClientNotifier
                .NotifyMaterialOrderForDepartment(department, subscription,
                    CreateNotification(actionType, contract));
        }
    }

    /// <summary>
    /// Sends to departments first, then landmarks, on the given subscription.
    /// </summary>
    private async Task SendOrderNotification(
        LogisticsHubOrderSubscription subscription, ActionTypeEnum actionType, MaterialRequest data,
        List<Guid>? changedOrderIds, bool skipAll = false)
    {
        // Send notifications to departments
        await CreateAndSendOrderNotificationToDepartments(subscription, actionType, data, changedOrderIds);

        // Send notifications to landmark
        await CreateAndSendOrderNotificationToLandmark(subscription, actionType, data, changedOrderIds);

        // Generic change event
        if (!skipAll && subscription != Enums.LogisticsHubOrderSubscription.All)
        {
            // The All subscription receives a second copy unless skipAll is set or the
            // subscription already is All, which would send it twice.
            await CreateAndSendOrderNotificationToDepartments(Enums.LogisticsHubOrderSubscription.All, actionType, data,
                changedOrderIds);
            await CreateAndSendOrderNotificationToLandmark(Enums.LogisticsHubOrderSubscription.All, actionType, data,
                changedOrderIds);
        }
    }

    /// <summary>
    /// Translates the order state first, so an unmapped state is published on Reserved.
    /// </summary>
    private async Task SendOrderNotification(
        MaterialOrderState state, ActionTypeEnum actionType, MaterialRequest data,
        List<Guid>? changedOrderIds, bool skipAll = false)
    {
        var subscription = GetOrderStateSubscription(state);
        await SendOrderNotification(subscription, actionType, data, changedOrderIds, skipAll);
    }

    #endregion
}
