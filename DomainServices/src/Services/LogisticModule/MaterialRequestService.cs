using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Security.Sessions;
using Enums.EntityEnums;
using Enums.PagedSort;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using MiviZo.Attributes.OrderableProps;

namespace Services.LogisticModule;

public class MaterialRequestService : IMaterialRequestService
{
    private readonly IRepository<MaterialRequest> materialRequestRepository;
    private readonly IRepository<MaterialRequestHistory> materialRequestHistoryRepository;
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly IRepository<LandmarkObject> landmarkObjectRepository;
    private readonly IMaterialOrderService materialOrderService;
    private readonly IMaterialNotificationService materialNotificationService;
    private readonly IDepartmentStationService departmentStationService;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<Role> roleRepository;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IRepository<MissionPriority> missionPriorityRepository;

    public MaterialRequestService(
        IRepository<MaterialRequest> materialRequestRepository,
        IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
        IMaterialOrderService materialOrderService,
        IMaterialNotificationService materialNotificationService,
        IRepository<LandmarkObject> landmarkObjectRepository,
        IDepartmentStationService departmentStationService,
        IRepository<MaterialRequestHistory> materialRequestHistoryRepository,
        IUserSessionManager userSessionManager,
        IRepository<Role> roleRepository,
        IRepository<OrganogramArea> organogramAreaRepository,
        IRepository<MissionPriority> missionPriorityRepository)
    {
        this.materialRequestRepository = materialRequestRepository;
        this.dataContextProvider = dataContextProvider;
        this.materialOrderService = materialOrderService;
        this.materialNotificationService = materialNotificationService;
        this.landmarkObjectRepository = landmarkObjectRepository;
        this.departmentStationService = departmentStationService;
        this.materialRequestHistoryRepository = materialRequestHistoryRepository;
        this.userSessionManager = userSessionManager;
        this.roleRepository = roleRepository;
        this.organogramAreaRepository = organogramAreaRepository;
        this.missionPriorityRepository = missionPriorityRepository;
    }
                      
    public async Task<DomainServices.Contracts.Common.AddOperationResultContract> AddUpdateMaterialRequest(MaterialRequestContract contract)
    {
        var valid = contract.IsValid(out string validationError);
        if (!valid)
            return new AddOperationResultContract(null, false, validationError);

        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }
        var scope = dataContextProvider.CreateTransactionScope();
        try
        {
            //------------------ Update Record -------------------
            if (contract.Id.HasValue && contract.Id.Value != Guid.Empty)
            {
                var existingRequest = await materialRequestRepository.GetAll()
                        .Include(x => x.RequestedMaterials)
                            .ThenInclude(x => x.PredefinedMaterial)
                        .FirstOrDefaultAsync(x => x.Id == contract.Id.Value);

                if (existingRequest is null)
                    return new AddOperationResultContract(null, false, "Material request not found.");

                // Preserve state before update, for change log
                var prefState = existingRequest.Status;

                // Update main fields
                existingRequest.Status = contract.Status;
                existingRequest.PriorityId = contract.PriorityId;
                existingRequest.Comment = contract.Comment;
                existingRequest.RequestedBy = contract.RequestedBy ;
                existingRequest.RequesterContact = contract.RequesterContact;
                existingRequest.DeliveryAddress = contract.DeliveryAddress;
                existingRequest.DeliveryZipCode = contract.DeliveryZipCode;
                existingRequest.DeliveryCity = contract.DeliveryCity;
                existingRequest.DateModified = DateTime.UtcNow;
                existingRequest.OrganogramAreaId = contract.OrganogramAreaId;

                // Remove requests not in contract
                var removed = existingRequest.RequestedMaterials
                    .Where(x => contract.RequestedMaterials.All(c => c.PredefinedMaterialId != x.PredefinedMaterial.Id))
                    .ToList();

                foreach (var rm in removed)
                {
                    existingRequest.RequestedMaterials.Remove(rm);
                }

                // Update or add requested materials
                foreach (var requestedMaterialContract in contract.RequestedMaterials)
                {
                    var existing = existingRequest.RequestedMaterials
                        .FirstOrDefault(x => x.PredefinedMaterialId == requestedMaterialContract.PredefinedMaterialId);

                    if (existing is not null)
                    {
                        existing.RequestedQuantity = requestedMaterialContract.RequestedQuantity;
                        existing.PredefinedMaterialId = requestedMaterialContract.PredefinedMaterialId;
                        existing.RequestedDeliveryDate = requestedMaterialContract.RequestedDeliveryDate;
                        existing.DateModified = DateTime.UtcNow;
                    }
                    else
                    {
                        var newEntity = requestedMaterialContract.GetEntity();

                        existingRequest.RequestedMaterials.Add(newEntity);
                    }
                }

                // Save & commit
                await materialRequestRepository.SaveChangesAsync();
                await scope.CommitAsync();

                await materialNotificationService.NotifyMaterialRequest(existingRequest.Id, ActionTypeEnum.Update, prefState);

                return new AddOperationResultContract(existingRequest.Id, true, "Material request updated successfully.");
            }

            //------------------ Add New Record -------------------
            
            var userSession = await userSessionManager.GetCurrentUserSession();

            var newRequest = contract.GetEntity(userSession.UserId, userSession.DepartmentStationId);
            newRequest.RequestedMaterials = contract.RequestedMaterials.Select(x => x.GetEntity()).ToList();

            await materialRequestRepository.AddAsync(newRequest);
            await scope.CommitAsync();

            await materialNotificationService.NotifyMaterialRequest(newRequest.Id, ActionTypeEnum.Add);
            return new AddOperationResultContract(newRequest.Id, true, "Material request added successfully.");
        }
        finally
        {
            if (scope != null)
                await scope.DisposeAsync();
        }
    }
    

    public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetMaterialRequests(PagedRequestSortContract sortContract)
    {
      
        var session= await userSessionManager.GetCurrentUserSession();

        var departmentStationId = session.DepartmentStationId;
        var departmentStations = departmentStationId != null
            ? await departmentStationService.GetAllSubDepartmentIds(departmentStationId.Value)
                : new List<Guid>();

        IQueryable<MaterialRequest> query = materialRequestRepository.GetAll()
            .Include(x => x.RequestedMaterials)
            .ThenInclude(x => x.PredefinedMaterial)
            .Include(x => x.RequesterRole)
            .Include(x => x.DepartmentStation)
            .Include(x => x.OrganogramArea)
            .Include(x => x.Priority)
            .AsNoTracking()
            .Where(x =>
                x.MissionId == sortContract.MissionId &&
                (
                    (departmentStationId == null && x.DepartmentStationId == null) ||
                    (departmentStationId != null && x.DepartmentStationId != null && departmentStations.Contains(x.DepartmentStationId.Value))
                )
            );
        // Apply optional filters
        if (!string.IsNullOrWhiteSpace(sortContract.SearchText))
        {
            var search = sortContract.SearchText.ToLower();
            query = query.Where(x =>
                x.RequestedBy.ToLower().Contains(search) ||
                x.Comment.ToLower().Contains(search) ||
                x.RequesterContact.ToLower().Contains(search) ||
                x.DeliveryAddress.ToLower().Contains(search) ||
                x.DeliveryZipCode.ToLower().Contains(search) ||
                x.DeliveryCity.ToLower().Contains(search) ||
                x.RequestedMaterials.Any(m => m.PredefinedMaterial.Name.ToLower().Contains(search))
            );
        }

        if (sortContract.States.Any())
            query = query.Where(x => sortContract.States.Contains(x.Status));

        if (sortContract.PriorityIds.Any())
            query = query.Where(x => x.PriorityId.HasValue && sortContract.PriorityIds.Contains(x.PriorityId.Value));

        if (sortContract.MaterialIds.Any())
            query = query.Where(x => x.RequestedMaterials.Any(m => sortContract.MaterialIds.Contains(m.PredefinedMaterialId)));

        var totalCount = await query.CountAsync();

        query = query.ApplyOrderingFromAttribute(sortContract);

        query = query
            .Skip(sortContract.Skip)
            .Take(sortContract.Take);

        var requests = await query.ToListAsync();

        var result = requests.Select(x => new MaterialRequestContract(x)).ToList();
        return new PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>(sortContract)
        {
            Items = result,
            TotalCount = totalCount
        };
    }

    public async Task<OperationResultContract> ChangeRequestState(Guid id, MaterialRequestState state)
    {
        if (state == MaterialRequestState.InProgress || state == MaterialRequestState.Declined )
        {
            return new OperationResultContract(false, "Cannot change state to InProgress directly. Use AcceptRequest method instead.");
        }
        using var _ = dataContextProvider.CreateSharedDataContextScope();
        var existingRequest = await materialRequestRepository.GetAll()
            .FirstOrDefaultAsync(x => x.Id == id);
        if (existingRequest is null)
        {
            return new OperationResultContract(false, "Material request not found.");
        }

        var prevState = existingRequest.Status;

        existingRequest.Status = state;
        existingRequest.DateModified = DateTime.UtcNow;
        await materialRequestRepository.SaveChangesAsync();

        await materialNotificationService.NotifyMaterialRequest(existingRequest.Id, ActionTypeEnum.Update, prevState);
        return new OperationResultContract(true, "Material request state updated successfully.");
    }

    public async Task<OperationResultContract> DeclineRequest(Guid id, string reason)
    {
        using var _ = dataContextProvider.CreateSharedDataContextScope();
        var existingRequest = await materialRequestRepository.GetAll()
            .Include(x=>x.RequesterRole)
            .FirstOrDefaultAsync(x => x.Id == id);
        if (existingRequest is null)
        {
            return new OperationResultContract(false, "Material request not found.");
        }
        var prevState = existingRequest.Status;

        existingRequest.Status = MaterialRequestState.Declined;
        existingRequest.DateModified = DateTime.UtcNow;

        await materialRequestRepository.SaveChangesAsync();
        await materialNotificationService.SendMaterialRequestDeclinedNotification(existingRequest, reason);
        await materialNotificationService.NotifyMaterialRequest(existingRequest.Id, ActionTypeEnum.Update, prevState);
        return new OperationResultContract(true, "Material request state updated successfully.");
    }


    public async Task<OperationResultContract> AcceptDelivery(Guid id)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }
        await using var scope = dataContextProvider.CreateTransactionScope();
        try
        {
            var existingRequest = await materialRequestRepository.GetAll()
                .Include(x=>x.OrderedMaterials)
                .FirstOrDefaultAsync(x => x.Id == id);
            var allUncompletedOrders = existingRequest.OrderedMaterials.Where(x => x.State != MaterialOrderState.Completed).ToList();
            foreach (var uncompletedOrder in allUncompletedOrders)
            {
                var result = await materialOrderService.ChangeOrderState(uncompletedOrder.Id, MaterialOrderState.Completed);
            }
            existingRequest.Status = MaterialRequestState.Completed;
            await materialRequestRepository.SaveChangesAsync();
            await scope.CommitAsync();
        }
        catch
        {
            await scope.RollbackAsync();
            return new OperationResultContract(false, "Failed to accept delivery.");
        }

        
        return new OperationResultContract(true, "Material request delivery accepted successfully.");
    }

    public async Task<MaterialRequestAddFormData> GetMaterialRequestAddForm(Guid missionId)
    {
        var data = new MaterialRequestAddFormData();
        data.Sectors = await GetMaterialRequestSectors(missionId);
       
        data.Priorities = await missionPriorityRepository.GetAll()
            .Select(x => new MissionPriorityContract(x))
            .ToListAsync();
        return data;
    }

    public async Task<MaterialRequestEditFormData> GetMaterialRequestEditForm(Guid id)
    {
        var materialReq = await GetMaterialRequest(id);
        var addFormData = await GetMaterialRequestAddForm(materialReq.MissionId);

        return new MaterialRequestEditFormData()
        {
            MaterialRequest = materialReq,
            Sectors = addFormData.Sectors,
            Priorities = addFormData.Priorities,
        };
    }

    public async Task<MaterialRequestFilterOptionsContract> GetMaterialFilterOptions(Guid missionId)
    {
        var contract = new MaterialRequestFilterOptionsContract();

        contract.Priorities = await missionPriorityRepository.GetAll().Select(x => new MissionPriorityContract(x)).ToListAsync();
        contract.PredefinedMaterials = await materialRequestRepository.GetAll()
            .Include(x => x.RequestedMaterials)
                .ThenInclude(x => x.PredefinedMaterial)
            .Where(x => x.MissionId == missionId)
            .SelectMany(x => x.RequestedMaterials)
            .Select(x => x.PredefinedMaterial)
            .Distinct()
            .OrderBy(x => x.Name)
            .Select(x => new PredefinedMaterialContract(x))
            .ToListAsync();

        return contract;

    }

    private async Task<MaterialRequestContract> GetMaterialRequest(Guid id)
    {
        return await materialRequestRepository.GetAll().Include(x=>x.RequestedMaterials).ThenInclude(x=>x.PredefinedMaterial)
            .Include(x => x.RequesterRole)
            .Include(x => x.DepartmentStation)
            .Include(x => x.OrganogramArea)
            .AsNoTracking()
            .Where(x=> x.Id == id)
            .Select(x => new MaterialRequestContract(x))
            .FirstOrDefaultAsync();

    }
    
    private async Task<List<MaterialRequestSectorContract>> GetMaterialRequestSectors(Guid missionId)
    {
        var organogramAreaQuery = organogramAreaRepository.GetAll()
            .Where(x => x.MissionId == missionId && (x.Type == OrganogramAreaTypeEnum.Sector || x.Type == OrganogramAreaTypeEnum.Staging))
            .Select(x => new MaterialRequestSectorContract()
            {
                Id = x.Id,
                SectorName = x.Name,
                MapAddress = x.MapAddress,
                MapLatitude = x.MapLatitude,
                MapLongitude = x.MapLongitude,
                ReceiverName = x.Leader,
                ReceiverPhoneNumber = !string.IsNullOrWhiteSpace(x.PhoneNumber) ? x.PhoneNumber : !string.IsNullOrWhiteSpace(x.Mobile) ? x.Mobile : (x.ContactType1 == PoliceOrganogramAreaContactTypeEnum.Phone) ? x.Contact1 : (x.ContactType2 == PoliceOrganogramAreaContactTypeEnum.Phone) ? x.Contact2 : string.Empty,
            });

        return await organogramAreaQuery.ToListAsync();
    }

    public async Task<MaterialRequestAddFormContract> GetAcceptForm(Guid id)
    {
        var session = await userSessionManager.GetCurrentUserSession();

        var departmentStationId = session.DepartmentStationId;
        var departmentStations = departmentStationId != null
            ? await departmentStationService.GetAllSubDepartmentIds(departmentStationId.Value)
                : new List<Guid>();

        var query = materialRequestRepository.GetAll()
            .Include(x => x.RequestedMaterials)
                .ThenInclude(x => x.PredefinedMaterial)
                    .ThenInclude(p => p.StockItems)
                        .ThenInclude(s => s.LandmarkObject)
                        .ThenInclude(l=>l.Symbol)
            .Include(x=>x.Priority)
            .Include(x=>x.RequesterUser)
            .Include(x=>x.OrganogramArea)
            .Where(x => x.Id == id &&
                        ((departmentStationId == null && x.DepartmentStationId == null) ||
                         (departmentStationId != null && x.DepartmentStationId != null && departmentStations.Contains(x.DepartmentStationId.Value))))
            .AsNoTracking();

        var materialRequest = await query
            .FirstOrDefaultAsync(x => x.Id == id);
        var allLandmarks = await landmarkObjectRepository.GetAll()
            .Include(l => l.Symbol)
            .Where(x => 
                        ((departmentStationId == null && x.DepartmentStationId == null) ||
                         (departmentStationId != null && x.DepartmentStationId != null && departmentStations.Contains(x.DepartmentStationId.Value))))
            .Include(l => l.Symbol)
            .Include(x => x.StockItems)
            .Include(x=>x.LandmarkObjectShares)
            .Where(x =>
                        ((departmentStationId == null && x.DepartmentStationId == null) ||
                         (departmentStationId != null && x.DepartmentStationId != null && departmentStations.Contains(x.DepartmentStationId.Value))) ||
                         x.LandmarkObjectShares.Any(share => share.DepartmentStationId != null && departmentStations.Contains(share.DepartmentStationId.Value))||
                         x.StockItems.Any())
            .Select(x => new MaterialsRequestLandmarkObjects()
            {
                Id = x.Id,
                Name = x.Name,
                Abbreviation = x.Abbreviation,
                Address = x.StreetAndNumberOrPoi,
                PostCode = x.PostCode,
                City = x.City,
                InStock = 0,
                Symbol = x.Symbol != null ? x.Symbol.Image : new byte[0]
            })
            .ToListAsync();
        if (materialRequest is null)
            return null;

        return new MaterialRequestAddFormContract
        {
            Id = materialRequest.Id,
            MissionId = materialRequest.MissionId,
            Status = materialRequest.Status,
            Priority = materialRequest.Priority != null ? new MissionPriorityContract(materialRequest.Priority) : null,
            Comment = materialRequest.Comment,
            RequestedBy = materialRequest.RequestedBy,
            RequesterContact = materialRequest.RequesterContact,
            DeliveryAddress = materialRequest.DeliveryAddress,
            DeliveryZipCode = materialRequest.DeliveryZipCode,
            DeliveryCity = materialRequest.DeliveryCity,
            RequesterUserName = materialRequest.RequesterUser?.Name,
            SectionName = materialRequest.OrganogramArea?.Name,
            RequestedMaterials = materialRequest.RequestedMaterials.Select(m => new MaterialsAddFormRequestContract
            {
                Id = m.Id,
                PredefinedMaterialId = m.PredefinedMaterial.Id,
                Name = m.PredefinedMaterial.Name,
                UnitOfMeasure = m.PredefinedMaterial.UnitOfMeasure,
                DangerousGoods = m.PredefinedMaterial.DangerousGoods,
                RequestedQuantity = m.RequestedQuantity,
                RequestedDeliveryDate = m.RequestedDeliveryDate,
                AvailableLandmarkObjects = m.PredefinedMaterial.StockItems
                    .Where(x => x.LandmarkObject.DepartmentStationId == departmentStationId)
                    .Select(x => new MaterialsRequestLandmarkObjects
                    {
                        Id = x.LandmarkObject.Id,
                        Name = x.LandmarkObject.Name,
                        Abbreviation = x.LandmarkObject.Abbreviation,
                        Address = x.LandmarkObject.StreetAndNumberOrPoi,
                        PostCode = x.LandmarkObject.PostCode,
                        City = x.LandmarkObject.City,
                        InStock = x?.Quantity ?? 0,
                        Symbol = x.LandmarkObject.Symbol?.Image
                    })
                    .UnionBy(allLandmarks, x => x.Id)
                    .ToList()
            }).ToList()
        };
    }

    public async Task<OperationResultContract> AcceptRequest(AcceptMaterialRequest contract)
    {
        var valid = contract.IsValid(out string validationError);
        if (!valid)
            return new OperationResultContract(false, validationError);
        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }
        var scope = dataContextProvider.CreateTransactionScope();
        try
        {
            var materialRequest = await materialRequestRepository.GetAll()
            .Include(x => x.RequestedMaterials)
                .ThenInclude(x => x.PredefinedMaterial)
            .FirstOrDefaultAsync(x => x.Id == contract.Id);

            if (materialRequest is null)
                return new OperationResultContract(false, "Material request not found.");
            if (materialRequest.Status != MaterialRequestState.Open)
            {
                return new OperationResultContract(false, "Request State has to be open!");
            }

            var OrderedMaterials = new List<OrderedMaterial>();

            foreach (var requestedMaterial in materialRequest.RequestedMaterials)
            {
                var orders = contract.Orders.Where(x => x.PredefinedMaterialId == requestedMaterial.PredefinedMaterial.Id);
                foreach (var order in orders)
                {
                    var newOrder = new OrderedMaterial()
                    {
                        RequestedMaterialsId = requestedMaterial.Id,
                        DateCreated = DateTime.UtcNow,
                        DateModified = DateTime.UtcNow,
                        State = MaterialOrderState.Pending,
                        OrderedQuantity = order.Quantity,
                        LandmarkObjectId = order.LandmarkObjectId,
                        LandmarkObject = await landmarkObjectRepository.GetSingleByIdAsync(order.LandmarkObjectId),
                        PredefinedMaterialId = requestedMaterial.PredefinedMaterial.Id,
                        MaterialRequestId = materialRequest.Id,
                        RequestedDeliveryDate = requestedMaterial.RequestedDeliveryDate,
                        MaterialRequest = materialRequest,
                        PredefinedMaterial = requestedMaterial.PredefinedMaterial
                    };

                    OrderedMaterials.Add(newOrder);
                }
            }

           var orderIds =  await materialOrderService.AddOrders(OrderedMaterials);

            if (orderIds.Count != OrderedMaterials.Count)
            {

                await scope.RollbackAsync();
                return new OperationResultContract(false, "Failed to create material orders from request.");
            }

            var session = await userSessionManager.GetCurrentUserSession();
            var prevState = materialRequest.Status;

            materialRequest.Status = MaterialRequestState.InProgress;
            materialRequest.DateModified = DateTime.UtcNow;
            materialRequest.ApproverDepartmentStationId = session.DepartmentStationId;
            var activeRoles = session.ActiveRoles.Select(x => x.RoleId);
            var role = await roleRepository.GetAll().FirstOrDefaultAsync(x => activeRoles.Contains(x.Id) && ((x.LogisticsRights & 4)) != 0);
            materialRequest.ApproverRoleId = role.Id;

            await materialRequestRepository.SaveChangesAsync();
            
            await materialNotificationService.NotifyMaterialRequest(materialRequest.Id, ActionTypeEnum.Update, prevState);
            await materialNotificationService.NotifyAddedOrders(materialRequest.Id);

            await scope.CommitAsync();
            return new OperationResultContract(true, "Material request accepted successfully.");
        }
        catch (Exception)
        {
            await scope.RollbackAsync();
            throw;
        }
        finally
        {
            if (scope != null)
                await scope.DisposeAsync();
        }


    }

    public async Task<GetMaterialRequestStatsContract> GetMaterialRequestStats(Guid missionId)
    {

        var session = await userSessionManager.GetCurrentUserSession();

        var departmentStationId = session.DepartmentStationId;
        var departmentStations = departmentStationId != null
            ? await departmentStationService.GetAllSubDepartmentIds(departmentStationId.Value)
                : new List<Guid>();

        var query = materialRequestRepository.GetAll()
            .Where(x => 
                x.MissionId == missionId &&
                ((departmentStationId == null && x.DepartmentStationId == null) || 
                 (departmentStationId != null && x.DepartmentStationId != null && departmentStations.Contains(x.DepartmentStationId.Value))))
            .AsNoTracking();

        var stats = new GetMaterialRequestStatsContract()
        {
            TotalCount = await query.CountAsync(),
            OpenCount = await query.CountAsync(x => x.Status == MaterialRequestState.Open),
            InProgress = await query.CountAsync(x => x.Status == MaterialRequestState.InProgress),
            Declined = await query.CountAsync(x => x.Status == MaterialRequestState.Declined),
            Completed = await query.CountAsync(x => x.Status == MaterialRequestState.Completed),
        };
        return stats;
    }

    public async Task<OperationResultContract> DeleteRequest(Guid id)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }
        var scope = dataContextProvider.CreateTransactionScope();
        try
        {
            var existingRequest = await materialRequestRepository.GetSingleByIdAsync(id);
            if (existingRequest is null)
            {
                return new OperationResultContract(true, "");
            }

            if (existingRequest.Status != MaterialRequestState.Open && existingRequest.Status != MaterialRequestState.Declined)
            {
                return new OperationResultContract(false, "Only open or declined requests can be deleted.");
            }

            await materialRequestRepository.DeleteAsync(existingRequest);
            await materialRequestRepository.SaveChangesAsync();
            await scope.CommitAsync();
            await materialNotificationService.NotifyMaterialRequestDelete(existingRequest.Id, existingRequest.Status, existingRequest.MissionId, existingRequest.DepartmentStationId);

            return new OperationResultContract(true, "Material request deleted successfully.");
        }
        finally
        {
            if (scope != null)
                await scope.DisposeAsync();
        }
    }

    public async Task<MaterialsRequestInProgressFormContract> GetInProgressForm(Guid id)
    {
        IQueryable<MaterialRequest> query = materialRequestRepository.GetAll()
            .Include(x => x.RequestedMaterials)
                .ThenInclude(rm => rm.OrderedMaterials)
                    .ThenInclude(om => om.PredefinedMaterial)
            .Include(x => x.RequestedMaterials)
                .ThenInclude(rm => rm.OrderedMaterials)
                    .ThenInclude(om => om.LandmarkObject)
            .Include(x => x.OrganogramArea)
            .Where(x => x.Id == id);

        var request = await query
            .Select(x => new MaterialsRequestInProgressFormContract()
            {
                Id = x.Id,
                MissionId = x.MissionId,
                Status = x.Status,
                Priority = x.Priority,
                Comment = x.Comment,
                RequestedBy = x.RequestedBy,
                RequesterContact = x.RequesterContact,
                DeliveryAddress = x.DeliveryAddress,
                DeliveryZipCode = x.DeliveryZipCode,
                DeliveryCity = x.DeliveryCity,
                RequesterUserName = x.RequesterUser.Name,
                SectionName = x.OrganogramArea != null ? x.OrganogramArea.Name : "",
                RequestedMaterials = x.RequestedMaterials.Select(m => new MaterialsRequestOrders()
                {
                    Id = m.Id,
                    PredefinedMaterialId = m.PredefinedMaterialId,
                    Name = m.PredefinedMaterial.Name,
                    UnitOfMeasure = m.PredefinedMaterial.UnitOfMeasure,
                    DangerousGoods = m.PredefinedMaterial.DangerousGoods,
                    RequestedQuantity = m.RequestedQuantity,
                    RequestedDeliveryDate = m.RequestedDeliveryDate,
                    Orders = m.OrderedMaterials.Select(o => new GetMaterialOrderContract(o, o.LandmarkObject)).ToList()
                }).ToList()
            })
            .FirstOrDefaultAsync();

        return request;
    }

    public async Task<List<MaterialRequestHistoryContract>> GetMaterialRequestHistory(Guid id)
    {
        using var _ = dataContextProvider.CreateSharedDataContextScope();

        var history = await materialRequestHistoryRepository.GetAll()
            .Where(x => x.MaterialRequestId == id)
            .Include(x => x.ChangedByUser)
            .Include(x => x.PredefinedMaterial)
            .OrderBy(x => x.DateCreated)
            .AsNoTracking()
            .Select(x => new MaterialRequestHistoryContract(x))
            .AsNoTracking()
            .ToListAsync();

        return history;
    }
}
