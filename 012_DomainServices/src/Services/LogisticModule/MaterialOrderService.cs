using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using Contracts.Material;
using MiviZo.Attributes.OrderableProps;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Services.ObjectManagement;
using DomainServices.Security.Sessions;
using Enums;
using Enums.PagedSort;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;
using System.Collections.Immutable;

using IUserSessionManager = DomainServices.Security.Sessions.IUserSessionManager;
using Enums.EntityEnums;
using Common.Enums.EntityEnums;
using Microsoft.Extensions.DependencyInjection;
using DomainModel;
using DomainServices.Contracts.Administration.MissionPriorities;

namespace Services.LogisticModule
{
    public partial class MaterialOrderService : IMaterialOrderService
    {
        private readonly IRepository<OrderedMaterial> orderedMaterialsRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMaterialNotificationService materialNotificationService;
        private readonly IRepository<MaterialRequest> materialRequestRepository;
        private readonly IRepository<Stock> stockRepository;
        private readonly IRepository<MissionPriority> missionPriorityRepository;
        private readonly ILandmarkObjectShareService landmarkObjectShareService;
        private readonly IRepository<LandmarkObject> landmarkObjectRepository;
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<MaterialRequestDocument> materialRequestDocumentRepository;
        private readonly IDocumentArchiveShareService documentArchiveShareService;

        public MaterialOrderService(IRepository<OrderedMaterial> orderedMaterialsRepository,
                                  IDataContextProvider<DataEntitiesContext> dataContextProvider,
                                  IMaterialNotificationService materialNotificationService,
                                  IRepository<MaterialRequest> materialRequestRepository,
                                  IRepository<Stock> stockRepository,
                                  IRepository<MissionPriority> missionPriorityRepository,
                                  ILandmarkObjectShareService landmarkObjectShareService,
                                  IRepository<LandmarkObject> landmarkObjectRepository,
                                  IRepository<OrganogramArea> organogramAreaRepository,
                                  IUserSessionManager userSessionManager,
                                  IRepository<MaterialRequestDocument> materialRequestDocumentRepository,
                                  IDocumentArchiveShareService documentArchiveShareService)
        {
            this.orderedMaterialsRepository = orderedMaterialsRepository;
            this.dataContextProvider = dataContextProvider;
            this.materialNotificationService = materialNotificationService;
            this.materialRequestRepository = materialRequestRepository;
            this.stockRepository = stockRepository;
            this.missionPriorityRepository = missionPriorityRepository;
            this.landmarkObjectShareService = landmarkObjectShareService;
            this.landmarkObjectRepository = landmarkObjectRepository;
            this.organogramAreaRepository = organogramAreaRepository;
            this.userSessionManager = userSessionManager;
            this.materialRequestDocumentRepository = materialRequestDocumentRepository;
            this.documentArchiveShareService = documentArchiveShareService;
        }

        public async Task<List<Guid>> AddOrders(List<OrderedMaterial> newOrders)
        {
            var landmarkObjectRepository = orderedMaterialsRepository;
            var ids = new List<Guid>();


            foreach (var order in newOrders)
            {
                ids.Add(order.Id);
                landmarkObjectRepository.Add(order);
            }

            await landmarkObjectRepository.SaveChangesAsync();
            return ids;
        }

        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetMaterialOrdersAsync(Guid landmarkObjectId, PagedOrderSortContract contract)
        {
            var query = materialRequestRepository.GetAll()
                .Include(x => x.Priority)
                .Include(x => x.OrganogramArea)
                .Include(x => x.RequesterRole)
                .Include(x => x.DepartmentStation)
                .Include(x => x.OrderedMaterials).ThenInclude(x => x.PredefinedMaterial).ThenInclude(x => x.StockItems)
                .Include(x => x.OrderedMaterials).ThenInclude(x => x.LandmarkObject)
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId));

            query = query.ApplyOrderingFromAttribute(contract.OrderBy, contract.OrderDirection);

            switch (contract.State)
            {
                case LogisticsHubOrderSubscription.Pending:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Pending));
                    break;
                case LogisticsHubOrderSubscription.Approved:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Approved));
                    break;
                case LogisticsHubOrderSubscription.Handed:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Handed));
                    break;
                case LogisticsHubOrderSubscription.Canceled:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Denied));
                    break;
                case LogisticsHubOrderSubscription.Delivered:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Delivered));
                    break;
            }

            if (!string.IsNullOrEmpty(contract.SearchText))
            {
                var searchText = contract.SearchText.Trim().ToLower();
                query = query.Where(x => x.OrderedMaterials.Any(y => y.LandmarkObjectId == landmarkObjectId && y.PredefinedMaterial.Name.ToLower().Contains(searchText))
                                    || x.DeliveryAddress.ToLower().Contains(searchText)
                                    || x.RequestedBy.ToLower().Contains(searchText)
                                    || x.DeliveryCity.ToLower().Contains(searchText));
            }
            if (contract.MaterialIds.Count > 0)
            {
                query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && contract.MaterialIds.Contains(om.PredefinedMaterialId)));
            }
            if (contract.PriorityIds.Count > 0)
            {
                query = query.Where(x => x.PriorityId != null && contract.PriorityIds.Contains(x.PriorityId.Value));
            }

            var totalCount = await query.CountAsync();

            query = query.Skip(contract.Skip).Take(contract.Take);

            // Execute the query and select the results
            var results = await query
                .AsNoTracking()
                .ToListAsync();

            return new PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>(contract)
            {
                TotalCount = totalCount,
                Items = results.Select(x => new MaterialRequestContract(x)
                {
                    RequestedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObjectId == landmarkObjectId)
                        .OrderBy(x => x.LandmarkObject?.Name)
                        .Select(om => new GetMaterialOrderContract(om, om.LandmarkObject)).ToList()
                }).ToList()
            };
        }

        public async Task<OperationResultContract> ChangeOrderState(Guid id, MaterialOrderState state)
        {
            using var uow = dataContextProvider.CreateSharedDataContextScope();

            try
            {
                var order = await orderedMaterialsRepository.GetByIdAsync(id, caseSensitive: false);

                if (order == null)
                    throw new EntityNotFoundException();

                var prevState = order.State;

                order.State = state;
                if (state == MaterialOrderState.Delivered)
                {
                    if (order.LandmarkObjectId != null && order.PredefinedMaterialId != null)
                    {
                        var stock = await stockRepository.GetAll()
                        .Where(x => x.LandmarkObjectId == order.LandmarkObjectId && x.PredefinedMaterialId == order.PredefinedMaterialId)
                        .FirstOrDefaultAsync();

                        if (stock != null ) stock.Quantity += order.Quantity;
                        else
                        {
                            //add stock
                            var newStock = new Stock()
                            {
                                CompleteCondition = true,
                                ExactTotalQuantityAvailable = true,
                                LandmarkObjectId = order.LandmarkObjectId.Value,
                                PredefinedMaterialId = order.PredefinedMaterialId.Value,
                                Quantity = order.Quantity,
                                Id = Guid.CreateVersion7(),
                            };
                            stockRepository.Add(newStock);
                        }
                    }
                }

                await orderedMaterialsRepository.SaveChangesAsync();

                await materialNotificationService.NotifyOrder(order.Id, ActionTypeEnum.Update, prevState);
                await CheckIfRequestCompleted(order.MaterialRequestId);
                return new OperationResultContract(true);
            }
            catch (Exception ex)
            {
                return new OperationResultContract(ex);
            }

            
        }

        public async Task<OperationResultContract> AdvanceOrderStateByRequestId(Guid requestId, List<UpdateMaterialOrderState> contract)
        {
            using var uow = dataContextProvider.CreateSharedDataContextScope();

            try
            {
                var request = await GetOrdersForRequest(requestId);

                // handle invalid updates
                var invalidState = contract.Any(c => request.FirstOrDefault(x => x.Id == c.OrderId)?.State != (MaterialOrderState)(c.State - 1));
                if (invalidState) throw new InvalidOperationException("Invalid state transition");

                foreach (var order in request)
                {
                    var updateVal = contract.First(x => x.OrderId == order.Id);
                    if (!Enum.IsDefined(typeof(MaterialOrderState), updateVal.State)) throw new ArgumentException(null, nameof(contract));

                    var prevState = order.State;
                    order.State = (MaterialOrderState)updateVal.State;
                    if (order.State == MaterialOrderState.Delivered)
                    {
                        if (order.LandmarkObjectId != null && order.PredefinedMaterialId != null)
                        {
                            var stock = await stockRepository.GetAll()
                            .Where(x => x.LandmarkObjectId == order.LandmarkObjectId && x.PredefinedMaterialId == order.PredefinedMaterialId)
                            .FirstOrDefaultAsync();

                            if (stock != null) stock.Quantity += order.Quantity;
                            else
                            {
                                //add stock
                                var newStock = new Stock()
                                {
                                    CompleteCondition = true,
                                    ExactTotalQuantityAvailable = true,
                                    LandmarkObjectId = order.LandmarkObjectId.Value,
                                    PredefinedMaterialId = order.PredefinedMaterialId.Value,
                                    Quantity = order.Quantity,
                                    Id = Guid.CreateVersion7(),
                                };
                                stockRepository.Add(newStock);
                            }
                        }
                    }

                    
                    await materialNotificationService.NotifyOrder(order.Id, ActionTypeEnum.Update, prevState);
                }

                await orderedMaterialsRepository.SaveChangesAsync();
                await CheckIfRequestCompleted(requestId);
                return new OperationResultContract(true);
            }
            catch (Exception ex)
            {
                return new OperationResultContract(ex);
            }


        }

        public async Task<MaterialRequestFilterOptionsContract> GetMaterialFilterOptions(Guid landmarkObjectId)
        {
            var stockQuery = stockRepository.GetAll()
                .Where(x => x.LandmarkObjectId == landmarkObjectId);
            
            var materialQuery = materialRequestRepository.GetAll()
                .Include(x => x.OrderedMaterials)
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId));

            // Get distinct predefined materials from stock items at this landmark object
            var materialIds = await stockQuery
                .Select(x => x.PredefinedMaterialId)
                .Distinct()
                .ToListAsync();

            var materialOptions = await dataContextProvider.GetDataContext()
                .PredefinedMaterials
                .Where(x => materialIds.Contains(x.Id))
                .Distinct()
                .Select(x => new FilterOption<Guid>
                {
                    Code = x.Id,
                    Name = x.Name
                })
                .ToListAsync();

            // Get mission priorities of the requests at this landmark object
            var priorityOptions = await materialQuery
                .Where(x => x.PriorityId != null)
                .Select(x => x.Priority)
                .Distinct()
                .Select(x => new FilterOption<Guid>
                    {
                        Code = x.Id,
                        Name = x.Name
                    }).ToListAsync();

            return new MaterialRequestFilterOptionsContract
            {
                PriorityOptions = priorityOptions,
                MaterialOptions = materialOptions
            };
        }

        public async Task<GetMaterialOrderStatsContract> GetMaterialOrderOverviewStatsAsync()
        {
            // Get landmark objects that are shared with the current user
            var accessibleLandmarkObjects = landmarkObjectShareService
                .FilterByShare(landmarkObjectRepository.GetAll()
                .Where(x => x.DeleteDate == null));

            var accessibleLandmarkObjectIds = await accessibleLandmarkObjects
                .Select(x => x.Id)
                .ToListAsync();

            // Build base query with share filtering
            var query = materialRequestRepository
                .GetAll()
                .Include(x => x.OrderedMaterials)
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value)));

            var pending = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Pending));
            var approved = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Approved));
            var handed = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Handed));
            var canceled = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Denied));
            var fetched = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Delivered));
            
            return new GetMaterialOrderStatsContract { Pending = pending, Approved = approved, Handed = handed, Canceled = canceled, Fetched = fetched };
        }

        public async Task<GetMaterialOrderStatsContract> GetMaterialOrderStatsAsync(Guid landmarkObjectId)
        {
            var query = materialRequestRepository
                .GetAll()
                .Include(x => x.OrderedMaterials)
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId));

            var pending = query
                .Count(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Pending));
            var approved = query
                .Count(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Approved));
            var handed = query
                .Count(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Handed));
            var canceled = query
                .Count(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Denied));
            var fetched = query
                .Count(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && om.State == MaterialOrderState.Delivered));

            return new GetMaterialOrderStatsContract { Pending = pending, Approved = approved, Handed = handed, Canceled = canceled, Fetched = fetched };
        }

        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetMaterialOrdersForAccessibleWarehousesAsync(PagedOrderSortContract contract)
        {
            // Get landmark objects that are shared with the current user
            var accessibleLandmarkObjects = landmarkObjectShareService
                .FilterByShare(landmarkObjectRepository.GetAll()
                .Where(x => x.DeleteDate == null));

            var accessibleLandmarkObjectIds = await accessibleLandmarkObjects
                .Select(x => x.Id)
                .ToListAsync();

            var query = materialRequestRepository.GetAll()
                .Include(x => x.Priority)
                .Include(x => x.OrganogramArea)
                .Include(x => x.RequesterRole)
                .Include(x => x.DepartmentStation)
                .Include(x => x.OrderedMaterials).ThenInclude(x => x.PredefinedMaterial).ThenInclude(x => x.StockItems)
                .Include(x => x.OrderedMaterials).ThenInclude(x => x.LandmarkObject)
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value)));

            query = query.ApplyOrderingFromAttribute(contract.OrderBy, contract.OrderDirection);

            switch (contract.State)
            {
                case LogisticsHubOrderSubscription.Pending:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Pending));
                    break;
                case LogisticsHubOrderSubscription.Approved:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Approved));
                    break;
                case LogisticsHubOrderSubscription.Handed:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Handed));
                    break;
                case LogisticsHubOrderSubscription.Canceled:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Denied));
                    break;
                case LogisticsHubOrderSubscription.Delivered:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Delivered));
                    break;
            }

            if (!string.IsNullOrEmpty(contract.SearchText))
            {
                var searchText = contract.SearchText.Trim().ToLower();
                query = query.Where(x => x.OrderedMaterials.Any(y => y.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(y.LandmarkObjectId.Value) && y.PredefinedMaterial.Name.ToLower().Contains(searchText))
                                    || x.DeliveryAddress.ToLower().Contains(searchText)
                                    || x.RequestedBy.ToLower().Contains(searchText)
                                    || x.DeliveryCity.ToLower().Contains(searchText));
            }
            if (contract.MaterialIds.Count > 0)
            {
                query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && contract.MaterialIds.Contains(om.PredefinedMaterialId)));
            }
            if (contract.PriorityIds.Count > 0)
            {
                query = query.Where(x => x.PriorityId != null && contract.PriorityIds.Contains(x.PriorityId.Value));
            }

            var totalCount = await query.CountAsync();

            query = query.Skip(contract.Skip).Take(contract.Take);

            // Execute the query and select the results
            var results = await query
                .AsNoTracking()
                .ToListAsync();

            return new PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>(contract)
            {
                TotalCount = totalCount,
                Items = results.Select(x => new MaterialRequestContract(x)
                {
                    RequestedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value))
                        .OrderBy(x => x.LandmarkObject?.Name)
                        .Select(om => new GetMaterialOrderContract(om, om.LandmarkObject)).ToList()
                }).ToList()
            };
        }

        private async Task CheckIfRequestCompleted(Guid? materialRequestId)
        {
            if (materialRequestId == null) return;

            var materialRequest = await materialRequestRepository.GetAll()
                .Include(x => x.RequestedMaterials).ThenInclude(x => x.OrderedMaterials)
                .Where(x => x.Id == materialRequestId)
                .FirstOrDefaultAsync();

            if (materialRequest == null) return;

            var allOrders = materialRequest.RequestedMaterials.SelectMany(x => x.OrderedMaterials);

            var allCompleted = allOrders.All(x => x.State >= MaterialOrderState.Handed);

            if (allCompleted && materialRequest.Status != MaterialRequestState.Completed)
            {
                var prevSate = materialRequest.Status;
                materialRequest.Status = MaterialRequestState.Completed;
                materialRequestRepository.Update(materialRequest);
                await materialRequestRepository.SaveChangesAsync();
                await materialNotificationService.NotifyMaterialRequest(materialRequestId.Value, ActionTypeEnum.Update, prevSate);
            }
        }

        public async Task<AddOperationResultContract> AddUpdateMaterialOrdersAsync(UpdateMaterialOrderContract contract)
        {
            var userSession = await userSessionManager.GetCurrentUserSession();

            using var uow = dataContextProvider.CreateSharedDataContextScope();

            try
            {
                var materialRequestId = contract.MaterialRequestId;

                MaterialRequest? materialRequest = null;
                ImmutableArray<MissionPriorityContract> missionPriorities = ImmutableArray<MissionPriorityContract>.Empty;
                
                if (materialRequestId != null)
                {
                    materialRequest = await ValidateMaterialRequest(materialRequestId.Value);
                    missionPriorities = await GetMissionPriorities();
                }

                var prevState = MaterialRequestState.Open;
                if (contract.OrderMaterialContracts == null || contract.OrderMaterialContracts.Count == 0)
                {
                    return new AddOperationResultContract(new ValidationException($"No order materials"));
                }

                if (materialRequest != null)
                {
                    if (materialRequest.Status == MaterialRequestState.Open)
                    {
                        if (contract.OrderMaterialContracts.Any(x => x.PriorityId == null))
                        {
                            throw new ValidationException($"priorityId required for pending request");
                        }
                    }
                }
                else
                {
                    // submitting a new request
                    materialRequest = new MaterialRequest() { Id = contract.MaterialRequestId ?? Guid.CreateVersion7(), Status = MaterialRequestState.Open };
                    
                    // If OrganogramAreaId is not explicitly provided, fetch it from the landmark object
                    var organogramAreaId = contract.OrganogramAreaId;
                    if (organogramAreaId == null)
                    {
                        var landmarkObject = await landmarkObjectRepository.GetByIdAsync(contract.LandmarkObjectId);
                        if (landmarkObject?.OrganogramAreaId != null)
                        {
                            organogramAreaId = landmarkObject.OrganogramAreaId;
                        }
                    }
                    
                    materialRequest = new MaterialRequest()
                    {
                        Id = materialRequest.Id,
                        Status = MaterialRequestState.Open,
                        OrganizationalSubunitId = contract.OrganizationalSubunitId,
                        OrganizationalUnitId = contract.OrganizationalUnitId,
                        OrganogramAreaId = organogramAreaId,
                        RequesterRoleId = contract.RequesterRoleId,
                        AgentRoleId = contract.AgentRoleId,
                        RequestedAt = DateTime.UtcNow,
                        RequestedBy = userSession.LocalizedName ?? userSession.Username,
                        DeliveryAddress = contract.DeliveryAddress ?? string.Empty,
                        DeliveryCity = contract.DeliveryCity ?? string.Empty,
                        DeliveryAbout = contract.DeliveryAbout ?? string.Empty,
                        MissionId = contract.MissionId,
                        FromStationId = contract.DepartmentStationId,
                        OrderedMaterials = new List<OrderedMaterial>()
                    };
                    materialRequestRepository.Add(materialRequest);
                }


                var orders = new List<OrderedMaterial>();


                foreach (var order in contract.OrderMaterialContracts)
                {
                    var materialPriority = order.PriorityId == null ? null : missionPriorities.FirstOrDefault(x => x.Id == order.PriorityId);
                    if (materialRequest.PriorityId == null || materialPriority?.LevelPercentage > missionPriorities.FirstOrDefault(x => x.Id == materialRequest.PriorityId)?.LevelPercentage)
                    {
                        materialRequest.PriorityId = order.PriorityId;
                    }

                    var orderedMaterial = new OrderedMaterial()
                    {
                        Id = Guid.CreateVersion7(),
                        PredefinedMaterialId = order.PredefinedMaterialId,
                        Quantity = order.Quantity,
                        LandmarkObjectId = contract.LandmarkObjectId,
                        State = MaterialOrderState.Pending,
                        MaterialRequestId = materialRequest.Id,
                        IsRequestSent = order.IsRequestSent,
                        MaterialRequestDocumentId = order.MaterialRequestDocumentId, // Associate with document
                        PriorityId = order.PriorityId,
                        Description = order.Description
                    };
                    orders.Add(orderedMaterial);
                }

                orderedMaterialsRepository.AddRange(orders);

                // Handle attached file - ensure it's associated with the material request
                if (contract.OrderMaterialContracts.Any(x => x.MaterialRequestDocumentId != null))
                {
                    var documentIds = contract.OrderMaterialContracts.Where(x => x.MaterialRequestDocumentId != null)
                        .Select(x => x.MaterialRequestDocumentId.Value)
                        .Distinct()
                        .ToList();

                    var previousStatus = materialRequest.Status;
                    
                    var materialRequestDocuments = await materialRequestDocumentRepository.GetAll()
                        .Where(mrd => documentIds.Contains(mrd.Id))
                        .ToListAsync();

                    foreach (var materialRequestDoc in materialRequestDocuments)
                    {
                        if (materialRequestDoc.MaterialRequestId != materialRequest.Id)
                        {
                            materialRequestDoc.MaterialRequestId = materialRequest.Id;
                            materialRequestDocumentRepository.Update(materialRequestDoc);
                        }

                        // Send notification using documentArchiveShareService (within transaction context)
                        await documentArchiveShareService.NotifyMaterialDocument(materialRequestDoc.Id);

                        await materialNotificationService.NotifyMaterialRequest(materialRequest.Id, ActionTypeEnum.Update, previousStatus, materialRequestDoc.Id);
                    }
                }

                await orderedMaterialsRepository.SaveChangesAsync();
                
                await materialNotificationService.NotifyMaterialRequest(materialRequest.Id, materialRequestId == null ? ActionTypeEnum.Add : ActionTypeEnum.Update, prevState);
                
                return new AddOperationResultContract(true, materialRequest.Id);
            }
            catch (Exception ex)
            {
                return new AddOperationResultContract(ex);
            }
        }

        public async Task<List<GetMaterialOrderContract>> GetMaterialOrdersForOrganogramAreaAsync(Guid organogramAreaId, Guid predefinedMaterialId, MaterialOrderState state)
        {
            // Get all landmark objects that belong to this organogram area
            var landmarkObjects = await landmarkObjectRepository.GetAll()
                .Where(lo => lo.OrganogramAreaId == organogramAreaId && lo.DeleteDate == null)
                .Select(lo => lo.Id)
                .ToListAsync();

            if (!landmarkObjects.Any())
            {
                return new List<GetMaterialOrderContract>();
            }

            // Get orders for these landmark objects with the specified material and state
            var orders = await orderedMaterialsRepository.GetAll()
                .Where(x => landmarkObjects.Contains(x.LandmarkObjectId.Value) 
                    && x.PredefinedMaterialId == predefinedMaterialId 
                    && x.State == state)
                .Include(x => x.LandmarkObject)
                .Include(x => x.MaterialRequest.Priority)
                .OrderBy(x => x.IsRequestSent)
                .ThenBy(x => x.IsRequestSent ? x.ModifyDate : x.CreateDate)
                .AsNoTracking()
                .ToListAsync();

            return orders.Select(x => new GetMaterialOrderContract(x, x.LandmarkObject)).ToList();
        }

        public async Task<AddOperationResultContract> AddUpdateMaterialOrderForOrganogramAsync(AddUpdateMaterialOrderForOrganogramContract contract)
        {
            using var uow = dataContextProvider.CreateSharedDataContextScope();

            try
            {
                // Check if there's enough stock available before creating the order
                var stock = await stockRepository.GetAll()
                    .Where(x => x.LandmarkObjectId == contract.LandmarkObjectId && 
                               x.PredefinedMaterialId == contract.PredefinedMaterialId)
                    .FirstOrDefaultAsync();

                if (stock == null)
                {
                    throw new InvalidOperationException("No stock available for this material at the landmark object.");
                }

                if (stock.Quantity < contract.Quantity)
                {
                    throw new InvalidOperationException($"Insufficient stock. Available: {stock.Quantity}, Requested: {contract.Quantity}");
                }

                // Reduce the stock by the requested quantity
                stock.Quantity -= contract.Quantity;
                stockRepository.Update(stock);

                Guid? materialRequestId = null;

                // If AssignedFromAreaId is provided, create/update a MaterialRequest
                if (contract.AssignedFromAreaId.HasValue)
                {
                    // Look for an existing pending request from this landmark object and area
                    var existingRequest = await materialRequestRepository.GetAll()
                        .Where(x => x.DepartmentStationId == contract.LandmarkObjectId && 
                                   x.OrganogramAreaId == contract.AssignedFromAreaId.Value && 
                                   x.Status == MaterialRequestState.Open)
                        .OrderByDescending(x => x.RequestedAt)
                        .FirstOrDefaultAsync();

                    if (existingRequest != null)
                    {
                        // Add order to existing pending request
                        materialRequestId = existingRequest.Id;
                    }
                    else
                    {
                        // Create a new MaterialRequest
                        var newRequest = new MaterialRequest
                        {
                            Id = Guid.CreateVersion7(),
                            Status = MaterialRequestState.Open,
                            OrganogramAreaId = contract.AssignedFromAreaId.Value,
                            DepartmentStationId = contract.LandmarkObjectId,
                            MissionId = contract.MissionId,
                            RequestedBy = "System",
                            RequestedAt = DateTime.UtcNow,
                            DeliveryAddress = $"Komanda e zonës/Organik | {(await organogramAreaRepository.GetByIdAsync(contract.AssignedFromAreaId.Value))?.MapDevidePrefix} {(await organogramAreaRepository.GetByIdAsync(contract.AssignedFromAreaId.Value))?.MapDevideSufix}",
                            DeliveryCity = (await landmarkObjectRepository.GetByIdAsync(contract.LandmarkObjectId))?.Village,
                            DeliveryAbout = $"{(await landmarkObjectRepository.GetByIdAsync(contract.LandmarkObjectId))?.Name}",
                            PriorityId = contract.PriorityId,
                        };
                        materialRequestRepository.Add(newRequest);
                        materialRequestId = newRequest.Id;
                    }
                }

                var orderedMaterial = new OrderedMaterial()
                {
                    Id = Guid.CreateVersion7(),
                    PredefinedMaterialId = contract.PredefinedMaterialId,
                    Quantity = contract.Quantity,
                    LandmarkObjectId = contract.LandmarkObjectId,
                    State = MaterialOrderState.Pending,
                    PriorityId = contract.PriorityId,
                    StockId = stock.Id,
                    MaterialRequestId = materialRequestId,
                    IsRequestSent = false,
                    MissionId = contract.MissionId
                };

                orderedMaterialsRepository.Add(orderedMaterial);
                await orderedMaterialsRepository.SaveChangesAsync();

                var result = new AddOperationResultContract(true, orderedMaterial.Id);

                return result;
            }
            catch (Exception ex)
            {
                return new AddOperationResultContract(ex);
            }
        }

        public async Task<OperationResultContract> DeleteOrganogramOrderAsync(Guid orderId)
        {
            using var uow = dataContextProvider.CreateSharedDataContextScope();
            try
            {
                var orderedMaterial = await orderedMaterialsRepository.GetByIdAsync(orderId);
                
                if (orderedMaterial == null)
                {
                    throw new InvalidOperationException("Orari i materialit nuk u gjet.");
                }
                
                if (!orderedMaterial.IsRequestSent && orderedMaterial.StockId.HasValue)
                {
                    var stock = await stockRepository.GetAll()
                        .Where(x => x.Id == orderedMaterial.StockId.Value)
                        .FirstOrDefaultAsync();
                    
                    if (stock != null)
                    {
                        stock.Quantity += orderedMaterial.Quantity;
                        stockRepository.Update(stock);
                        await stockRepository.SaveChangesAsync();
                    }
                }

                orderedMaterialsRepository.Remove(orderedMaterial);
                await orderedMaterialsRepository.SaveChangesAsync();
                
                return new OperationResultContract(true);
            }
            catch (Exception ex)
            {
                return new OperationResultContract(ex);
            }
        }

        async Task<List<OrderedMaterial>> GetOrdersForRequest(Guid requestId)
        {
            return await orderedMaterialsRepository.GetAll()
                .Where(x => x.MaterialRequestId == requestId)
                .ToListAsync();
        }

        async Task<MaterialRequest> ValidateMaterialRequest(Guid requestId)
        {
            var materialRequest = await materialRequestRepository.GetAll()
                .Where(x => x.Id == requestId)
                .FirstOrDefaultAsync();
            if (materialRequest == null) throw new EntityNotFoundException(requestId, nameof(MaterialRequest));
            if (materialRequest.Status != MaterialRequestState.Open) throw new ActionNotAllowedException();

            return materialRequest;

        }

        async Task<ImmutableArray<MissionPriorityContract>> GetMissionPriorities()
        {
            var priorities = await missionPriorityRepository.GetAll().ToImmutableArrayAsync();
            var missionPriorities = priorities.Select(x => new MissionPriorityContract().Map(x)!).ToImmutableArray();

            return missionPriorities;

        }
    }
}
