/*
 * Reads and writes material orders, which are grouped under material requests, either for one
 * landmark object or for every non-deleted landmark object the share service leaves visible. The
 * list methods build one request query, then apply ordering, a state filter, a text search, a
 * material filter and a priority filter before counting and paging. The stats methods count
 * requests per order state, and the filter-options method gathers stocked materials and request
 * priorities for a landmark object. Several public methods only forward to helpers of the same
 * class, and CheckIfRequestCompleted closes a request and sends a notification once all its orders
 * have advanced far enough.
 */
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

        /// <summary>
        /// Each injected dependency is stored exactly as given, and all later queries go through
        /// these repositories and the data context provider.
        /// </summary>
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

        /// <summary>
        /// Each order is queued for insert, and one SaveChangesAsync then writes the whole batch.
        /// The returned ids keep the input order. They are read before saving, so each one is
        /// whatever Id the entity already carried when it was passed in. An empty list returns an
        /// empty list.
        /// </summary>
        public async Task<List<Guid>> AddOrders(List<OrderedMaterial> newOrders)
        {
            var ids = new List<Guid>();


            foreach (var order in newOrders)
            {
                ids.Add(order.Id);
                orderedMaterialsRepository.Add(order);
            }

            await orderedMaterialsRepository.SaveChangesAsync();
            return ids;
        }

        /// <summary>
        /// The base query keeps only requests that have at least one order at this landmark object.
        /// The Includes load priority, area, role, station, the orders with their material, stock
        /// items and landmark object, because the projection at the end reads them from memory.
        /// </summary>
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

            // Ordering is applied before the filters. The Where calls that follow keep it, because
            // EF translates the whole chain as a single query.
            query = query.ApplyOrderingFromAttribute(contract.OrderBy, contract.OrderDirection);

            // Each case requires an order at this same landmark object in the matching state, so a
            // request is judged only by its orders here. The Canceled subscription maps to the
            // Denied order state and Delivered maps to Delivered. A State value with no case
            // leaves the query unfiltered.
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
                // The search text is trimmed and lower-cased. The material-name match only looks
                // at orders at this landmark object, while address, requester and city are checked
                // on the request itself. A text of only spaces passes the IsNullOrEmpty check,
                // trims to an empty string, and then matches every row through Contains.
                var searchText = contract.SearchText.Trim().ToLower();
                query = query.Where(x => x.OrderedMaterials.Any(y => y.LandmarkObjectId == landmarkObjectId && y.PredefinedMaterial.Name.ToLower().Contains(searchText))
                                    || x.DeliveryAddress.ToLower().Contains(searchText)
                                    || x.RequestedBy.ToLower().Contains(searchText)
                                    || x.DeliveryCity.ToLower().Contains(searchText));
            }
            // When material ids are given, a request is kept only if one of its orders at this
            // landmark object uses one of those materials.
            if (contract.MaterialIds.Count > 0)
            {
                query = query.Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId && contract.MaterialIds.Contains(om.PredefinedMaterialId)));
            }
            // When priority ids are given, requests without a priority are dropped.
            if (contract.PriorityIds.Count > 0)
            {
                query = query.Where(x => x.PriorityId != null && contract.PriorityIds.Contains(x.PriorityId.Value));
            }

            // The count is taken after all filters but before Skip and Take, so TotalCount is the
            // size of the full filtered set. For example, 23 matches with Skip 20 and Take 10
            // return 3 items and a TotalCount of 23.
            var totalCount = await query.CountAsync();

            query = query.Skip(contract.Skip).Take(contract.Take);

            // Execute the query and select the results
            var results = await query
                .AsNoTracking()
                .ToListAsync();

            // Each request's orders are narrowed in memory to this landmark object before they are
            // mapped. All kept orders share one landmark, so the stable OrderBy on its name leaves
            // them in their loaded order.
            return new PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>(contract)
            {
                TotalCount = totalCount,
                Items = results.Select(x => new MaterialRequestContract(x)
                {
                    RequestedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObjectId == landmarkObjectId)
                        .OrderBy(x => x.LandmarkObject?.Name)
                        .Select(om => (MaterialsRequestContract)new GetMaterialOrderContract(om, om.LandmarkObject)).ToList()
                }).ToList()
            };
        }

        public async Task<OperationResultContract> ChangeOrderState(Guid id, MaterialOrderState state)
        {
            return await ChangeMaterialOrderStateAsync(id, state);
        }

        public async Task<OperationResultContract> AdvanceOrderStateByRequestId(Guid requestId, List<UpdateMaterialOrderState> contract)
        {
            return await UpdateMaterialOrderState(requestId, contract);
        }

        /// <summary>
        /// Material options come from stock rows at the landmark object, not from orders. A
        /// material that is ordered here but not stocked here therefore never appears as an option.
        /// Priority options come from requests that have at least one order at the landmark object.
        /// </summary>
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

            // The material ids were loaded by an earlier query, so this is a second round trip,
            // with the id list passed into the Contains filter.
            var materialOptions = await dataContextProvider.Get()
                .PredefinedMaterials
                .Where(x => materialIds.Contains(x.Id))
                .Distinct()
                .Select(x => new PredefinedMaterialContract
                {
                    Id = x.Id,
                    Name = x.Name
                })
                .ToListAsync();

            // Get mission priorities of the requests at this landmark object
            var priorityOptions = await materialQuery
                .Where(x => x.PriorityId != null)
                .Select(x => x.Priority)
                .Distinct()
                .Select(x => new MissionPriorityContract
                    {
                        Id = x.Id,
                        Name = x.Name
                    }).ToListAsync();

            return new MaterialRequestFilterOptionsContract
            {
                Priorities = priorityOptions,
                PredefinedMaterials = materialOptions
            };
        }

        /// <summary>
        /// Every count here covers only orders at landmark objects that are not deleted and that
        /// FilterByShare keeps.
        /// </summary>
        public async Task<GetMaterialOrderStatsContract> GetMaterialOrderOverviewStatsAsync()
        {
            // Get landmark objects that are shared with the current user
            var accessibleLandmarkObjects = landmarkObjectShareService
                .FilterByShare(landmarkObjectRepository.GetAll()
                .Where(x => x.DeleteDate == null));

            // The accessible ids are loaded into a list so that each later Contains check becomes
            // an id-list filter inside the database query.
            var accessibleLandmarkObjectIds = await accessibleLandmarkObjects
                .Select(x => x.Id)
                .ToListAsync();

            // Build base query with share filtering
            var query = materialRequestRepository
                .GetAll()
                .Include(x => x.OrderedMaterials)
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value)));

            // Each count is its own query and counts a request once for every state in which it
            // has at least one accessible order. A request with one Pending and one Approved order
            // adds 1 to pending and 1 to approved, so the five totals can add up to more than the
            // number of requests. If no landmark object is accessible, every count is 0.
            var pending = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Pending));
            var approved = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Approved));
            var handed = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Handed));
            // The Canceled figure counts Denied orders, and Fetched below counts Delivered orders.
            var canceled = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Denied));
            var fetched = await query
                .CountAsync(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value) && om.State == MaterialOrderState.Delivered));
            
            return new GetMaterialOrderStatsContract { Pending = pending, Approved = approved, Handed = handed, Canceled = canceled, Fetched = fetched };
        }

        /// <summary>
        /// The counting rules match the overview stats, but are limited to one landmark object.
        /// </summary>
        public async Task<GetMaterialOrderStatsContract> GetMaterialOrderStatsAsync(Guid landmarkObjectId)
        {
            var query = materialRequestRepository
                .GetAll()
                .Include(x => x.OrderedMaterials)
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId));

            // The synchronous Count runs each of the five queries on the calling thread. The
            // method awaits nothing and returns an already finished task.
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

        /// <summary>
        /// This works like GetMaterialOrdersAsync, but every check on orders uses the set of
        /// accessible landmark objects instead of one landmark id.
        /// </summary>
        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetMaterialOrdersForAccessibleWarehousesAsync(PagedOrderSortContract contract)
        {
            // Get landmark objects that are shared with the current user
            var accessibleLandmarkObjects = landmarkObjectShareService
                .FilterByShare(landmarkObjectRepository.GetAll()
                .Where(x => x.DeleteDate == null));

            // The accessible ids are loaded once here and reused in the base filter, the state
            // cases, the search, the material filter and the in-memory narrowing.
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

            // Ordering again comes before the filters, and the state cases below map Canceled to
            // Denied in the same way as the single-landmark list.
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
                // The material-name match only considers orders at accessible landmark objects.
                // Address, requester and city are matched on the request whatever its orders are.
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

            // TotalCount is counted before paging, so it covers every filtered request across all
            // accessible landmark objects.
            var totalCount = await query.CountAsync();

            query = query.Skip(contract.Skip).Take(contract.Take);

            // Execute the query and select the results
            var results = await query
                .AsNoTracking()
                .ToListAsync();

            // Orders at accessible landmark objects can belong to different landmarks, so the
            // OrderBy groups them by landmark name. A null name sorts first under the default
            // string comparer.
            return new PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>(contract)
            {
                TotalCount = totalCount,
                Items = results.Select(x => new MaterialRequestContract(x)
                {
                    RequestedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObjectId != null && accessibleLandmarkObjectIds.Contains(om.LandmarkObjectId.Value))
                        .OrderBy(x => x.LandmarkObject?.Name)
                        .Select(om => (MaterialsRequestContract)new GetMaterialOrderContract(om, om.LandmarkObject)).ToList()
                }).ToList()
            };
        }

        /// <summary>
        /// A request is set to Completed once every order under its requested materials has reached
        /// Handed or a later state. The check relies on the numeric order of the MaterialOrderState
        /// values. A null id or an unknown request returns without any change.
        /// </summary>
        private async Task CheckIfRequestCompleted(Guid? materialRequestId)
        {
            if (materialRequestId == null) return;

            // The orders are reached through RequestedMaterials and their OrderedMaterials, so
            // only orders linked through a requested material take part in the check.
            var materialRequest = await materialRequestRepository.GetAll()
                .Include(x => x.RequestedMaterials).ThenInclude(x => x.OrderedMaterials)
                .Where(x => x.Id == materialRequestId)
                .FirstOrDefaultAsync();

            if (materialRequest == null) return;

            var allOrders = materialRequest.RequestedMaterials.SelectMany(x => x.OrderedMaterials);

            // All returns true for an empty sequence, so a request with no linked orders also
            // counts as completed.
            var allCompleted = allOrders.All(x => x.State >= MaterialOrderState.Handed);

            // The status check stops the save and notification from repeating when the request is
            // already Completed.
            if (allCompleted && materialRequest.Status != MaterialRequestState.Completed)
            {
                // The status before the change is captured and passed to the notification, which
                // is sent only after the save succeeds.
                var prevSate = materialRequest.Status;
                materialRequest.Status = MaterialRequestState.Completed;
                materialRequestRepository.Update(materialRequest);
                await materialRequestRepository.SaveChangesAsync();
                await materialNotificationService.NotifyMaterialRequest(materialRequestId.Value, ActionTypeEnum.Update, prevSate);
            }
        }

        public async Task<AddOperationResultContract> AddUpdateMaterialOrdersAsync(UpdateMaterialOrderContract contract)
        {
            return await UpsertOrder(contract);
        }

        public async Task<List<GetMaterialOrderContract>> GetMaterialOrdersForOrganogramAreaAsync(Guid organogramAreaId, Guid predefinedMaterialId, MaterialOrderState state)
        {
            return await GetPendingOrders(organogramAreaId, predefinedMaterialId, state);
        }

        public async Task<AddOperationResultContract> AddUpdateMaterialOrderForOrganogramAsync(AddUpdateMaterialOrderForOrganogramContract contract)
        {
            return await AddUpdateMaterialOrderForOrganogram(contract);
        }

        /// <summary>
        /// The orders are returned as tracked entities without Includes. Changes made to them are
        /// picked up by a later SaveChangesAsync on the same context, and their navigation
        /// properties are not loaded.
        /// </summary>
        async Task<List<OrderedMaterial>> GetOrdersForRequest(Guid requestId)
        {
            return await orderedMaterialsRepository.GetAll()
                .Where(x => x.MaterialRequestId == requestId)
                .ToListAsync();
        }

    }
}
