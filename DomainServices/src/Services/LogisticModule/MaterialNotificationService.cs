/*
 * Pushes logistics change notifications to connected clients: each public method loads the changed
 * entity (or takes one from the caller), wraps a data contract in a LogisticsChangeNotification
 * with an action type, and hands it to the injected client notifier. Stock changes also send a
 * recalculated inventory total to every parent department of the stock's department station.
 * Material request changes go to the "All" subscription and to subscriptions keyed by request
 * status, followed by request statistics and a message. The class keeps no mutable state of its
 * own; everything it reads comes from the injected repositories and services.
 */
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.LogisticModule.signalR;
using DomainModel.Entitites;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Sessions;
using Enums;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using String = System.String;

namespace Services.LogisticModule;

using Interfaces.LogisticModule;
using Interfaces.Notifiers;

public partial class MaterialNotificationService : IMaterialNotificationService
{
    #region === Fields ===

    private readonly ILogisticsClientNotifier logisticsClientNotifier;
    private readonly IRepository<MaterialRequest> materialRequestRepository;
    private readonly IRepository<PredefinedMaterial> predefinedMaterialRepository;
    private readonly IRepository<Stock> stockRepository;
    private readonly IRepository<OrderedMaterial> orderedMaterialsRepository;
    private readonly IRepository<Role> roleRepository;
    private readonly IDepartmentStationService departmentStationService;
    private readonly IMessageCreationSubservice messageCreationSubservice;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<Mission> missionRepository;

    #endregion

    #region === Constructors ===

    /// <summary>
    /// Dependencies are stored exactly as passed, with no null checks, so a missing registration
    /// only fails when a method uses that field.
    /// </summary>
    public MaterialNotificationService(
        ILogisticsClientNotifier logisticsClientNotifier,
        IRepository<MaterialRequest> materialRequestRepository,
        IRepository<PredefinedMaterial> predefinedMaterialRepository,
        IRepository<Stock> stockRepository,
        IRepository<OrderedMaterial> orderedMaterialsRepository,
        IDepartmentStationService departmentStationService,
        IMessageCreationSubservice messageCreationSubservice,
        IRepository<Role> roleRepository,
        IUserSessionManager userSessionManager,
        IRepository<Mission> missionRepository)
    {
        this.logisticsClientNotifier = logisticsClientNotifier;
        this.materialRequestRepository = materialRequestRepository;
        this.predefinedMaterialRepository = predefinedMaterialRepository;
        this.stockRepository = stockRepository;
        this.orderedMaterialsRepository = orderedMaterialsRepository;
        this.departmentStationService = departmentStationService;
        this.messageCreationSubservice = messageCreationSubservice;
        this.roleRepository = roleRepository;
        this.userSessionManager = userSessionManager;
        this.missionRepository = missionRepository;
    }

    #endregion

    #region === Methods ===


    #region ==== Entity notify ====

    /// <summary>
    /// The material is read by id only, with no related data loaded. A missing id throws
    /// ArgumentNullException carrying the local variable's name rather than the id parameter's
    /// name.
    /// </summary>
    public async Task NotifyPredefinedMaterial(Guid id, ActionTypeEnum actionType)
    {
        var existing = await predefinedMaterialRepository.GetSingleByIdAsync(id);
        if (existing is null)
            throw new ArgumentNullException(nameof(existing));

        LogisticsChangeNotification<PredefinedMaterialContract> contract = new(LogisticsChangeNotificationDataType.PredefinedMaterial)
        {
            ActionType = actionType,
            Data = new PredefinedMaterialContract(existing)
        };

        await logisticsClientNotifier.NotifyPredefinedMaterial(contract);
    }

    /// <summary>
    /// Passing an already loaded stock skips the query. That stock needs its LandmarkObject loaded
    /// with a department station id, otherwise NotifyInventory throws before any notification is
    /// sent.
    /// </summary>
    public async Task NotifyStock(Guid stockId, ActionTypeEnum actionType, Stock? existing = null)
    {
        existing ??= await stockRepository.GetAll()
            .Include(x => x.PredefinedMaterial)
            .Include(x => x.LandmarkObject)
            .FirstOrDefaultAsync(x => x.Id == stockId);
        if (existing is null)
            throw new ArgumentNullException(nameof(existing));

        LogisticsChangeNotification<MaterialStockContract> contract = new(LogisticsChangeNotificationDataType.Stock)
        {
            ActionType = actionType,
            Data = new MaterialStockContract(existing)
        };

        // Inventory notifications go out before the stock notification. If the stock has no
        // landmark or department station, the exception stops the stock notification from being
        // sent too.
        await NotifyInventory(
            actionType,
            existing.LandmarkObject?.DepartmentStationId,
            existing.PredefinedMaterialId);
        await logisticsClientNotifier.NotifyStock(contract);
    }

    /// <summary>
    /// For each department returned as a parent of the stock's station, the method gathers that
    /// department's subtree ids, totals every stock located in the subtree for the changed
    /// material, and sends the total to that department. A department high in the tree therefore
    /// sees a sum over more warehouses than a lower one.
    /// </summary>
    private async Task NotifyInventory(
        ActionTypeEnum actionType,
        Guid? departmentStationId,
        Guid predefinedMaterialId)
    {
        if (!departmentStationId.HasValue)
            throw new ArgumentNullException(nameof(departmentStationId));

        var allValidDepartments =
            await departmentStationService.GetAllParentDepartments(departmentStationId.Value);

        foreach (var deptId in allValidDepartments)
        {
            var allChildDepartments =
                await departmentStationService.GetAllSubDepartmentIds(deptId);

            // Stocks are grouped per material across the subtree, and only the group for the
            // changed material is kept. Example: two matching stocks with Quantity 10 / Reserved 3
            // and Quantity 5 / Reserved 0 give Quantity 15, ReservedQuantity 3, AvailableQuantity
            // 12 and AvailableWarehousesCount 2, with name and warehouse taken from the first
            // stock. If no stock of that material remains, the result is null.
            var query = await stockRepository.GetAll()
                .Include(x => x.PredefinedMaterial)
                .Include(x => x.LandmarkObject)
                .Where(x => x.LandmarkObject.DepartmentStationId != null
                    && allChildDepartments.Contains(x.LandmarkObject.DepartmentStationId.Value))
                .GroupBy(x => x.PredefinedMaterialId)
                .Select(x => new MaterialInventoryContract
                {
                    PredefinedMaterialId = x.Key,
                    Name = x.First().PredefinedMaterial.Name,
                    UnitOfMeasure = x.First().PredefinedMaterial.UnitOfMeasure,
                    Quantity = x.Sum(s => s.Quantity),
                    ReservedQuantity = x.Sum(s => s.ReservedQuantity),
                    DangerousGoods = x.First().PredefinedMaterial.DangerousGoods,
                    AvailableQuantity = x.Sum(s => s.Quantity) - x.Sum(s => s.ReservedQuantity),
                    AvailableWarehousesCount = x.Count(),
                    WarehouseToDisplay = x.First().LandmarkObject.Name
                })
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.PredefinedMaterialId == predefinedMaterialId);

            // The inventory contract uses the Stock data type, and Data may be null when the
            // material has no stock left in the subtree; it is sent either way.
            LogisticsChangeNotification<MaterialInventoryContract> contract = new(LogisticsChangeNotificationDataType.Stock)
            {
                ActionType = actionType,
                Data = query
            };

            await logisticsClientNotifier.NotifyInventory(deptId, contract);
        }
    }
    #endregion


    #region ==== MaterialRequest - signalR notification ====

    /// <summary>
    /// Every action except Add requires the caller to supply the status the request had before the
    /// change, so the status-specific subscriptions can be kept consistent.
    /// </summary>
    public async Task NotifyMaterialRequest(
        Guid requestId,
        ActionTypeEnum actionType,
        MaterialRequestState? previousState = null,
        string? messageText = null)
    {
        // Validation
        if (actionType != ActionTypeEnum.Add && !previousState.HasValue)
            throw new ArgumentException(
                "Previous state must be provided for actions other than 'Add'",
                nameof(previousState));

        // Retrieve the entity
        var entity = await materialRequestRepository.GetAll()
            .Include(x => x.RequesterRole)
            .Include(x => x.ApproverRole)
            .Include(x => x.DepartmentStation)
            .Include(x => x.RequestedMaterials)
            .ThenInclude(x => x.OrderedMaterials)
            .ThenInclude(x => x.LandmarkObject)
            .Include(x => x.RequestedMaterials)
            .ThenInclude(y => y.PredefinedMaterial)
            .FirstOrDefaultAsync(x => x.Id == requestId);

        // An unknown id throws here, before any notification has been sent.
        if (entity is null)
            throw new ArgumentException("Material request not found", nameof(requestId));

        // Prepare contract
        var data = new MaterialRequestContract(entity);

        // The "All" subscription receives the caller's action type unchanged, whatever happened to
        // the status.
        await logisticsClientNotifier.NotifyMaterialRequest(
            LogisticsHubMaterialRequestSubscription.All,
            entity.DepartmentStationId,
            CreateRequestNotification(actionType, data));

        // When the status moved from state A to state B, clients of A's subscription get a Delete
        // and clients of B's get an Add, so the request changes lists. Otherwise the current
        // status subscription gets an Update; this includes Add calls, which have no previous
        // state.
        if (previousState != null && entity.Status != previousState)
        {
            // send delete notification
            await logisticsClientNotifier.NotifyMaterialRequest(
                GetMaterialRequestSubscription(previousState.Value),
                entity.DepartmentStationId,
                CreateRequestNotification(ActionTypeEnum.Delete, data));

            // send add notification
            await logisticsClientNotifier.NotifyMaterialRequest(
                GetMaterialRequestSubscription(entity.Status),
                entity.DepartmentStationId,
                CreateRequestNotification(ActionTypeEnum.Add, data));
        }
        else
        {
            //send edit notification
            await logisticsClientNotifier.NotifyMaterialRequest(
                GetMaterialRequestSubscription(entity.Status),
                entity.DepartmentStationId,
                CreateRequestNotification(ActionTypeEnum.Update, data));
        }

        // Statistics and the message are sent only after all hub notifications; messageText may be
        // null and is passed on as is.
        await NotifyMaterialRequestStats(entity.MissionId, entity.DepartmentStationId);
        await SendMaterialMessage(entity, messageText, previousState, actionType);
    }

    /// <summary>
    /// The request has already been removed, so the contract carries only the id and mission id
    /// supplied by the caller instead of a loaded entity.
    /// </summary>
    public async Task NotifyMaterialRequestDelete(Guid requestId, MaterialRequestState previousState,
        Guid missionId, Guid? departmentId)
    {
        var contract = new LogisticsChangeNotification<MaterialRequestContract>(LogisticsChangeNotificationDataType.MaterialRequest)
        {
            ActionType = ActionTypeEnum.Delete,
            Data = new MaterialRequestContract
            {
                Id = requestId,
                MissionId = missionId
            }
        };

        // The same Delete contract goes to "All" and to the subscription of the status the request
        // last had; no message is sent for a delete.
        await logisticsClientNotifier.NotifyMaterialRequest(
            LogisticsHubMaterialRequestSubscription.All,
            departmentId,
            contract);

        await logisticsClientNotifier.NotifyMaterialRequest(
            GetMaterialRequestSubscription(previousState),
            departmentId,
            contract);

        await NotifyMaterialRequestStats(missionId, departmentId);
    }

    /// <summary>
    /// The request is loaded read-only, with its ordered materials, their locations and the stock
    /// items of their materials.
    /// </summary>
    public async Task NotifyAddedOrders(Guid materialRequestId)
    {
        var request = await materialRequestRepository.GetAll()
            .Include(r => r.RequestedMaterials)
            .Include(r => r.Priority)
            .Include(r => r.RequesterRole)
            .Include(r => r.OrderedMaterials)
            .ThenInclude(o => o.LandmarkObject)
            .Include(r => r.OrderedMaterials)
            .ThenInclude(o => o.PredefinedMaterial)
            .ThenInclude(p => p.StockItems)
            .AsNoTracking()
            .FirstOrDefaultAsync(r => r.Id == materialRequestId);
        
        // A missing request returns silently, unlike the other notify methods, which throw.
        if (request is null)
            return;
        
        // The new orders are announced as an Add on the "All" order subscription, and order
        // statistics follow.
        await SendOrderNotification(
            LogisticsHubOrderSubscription.All,
            ActionTypeEnum.Add,
            request,
            null,
            false);

        await SendOrderStatsNotification(request);
    }

    #endregion


    #endregion
}
