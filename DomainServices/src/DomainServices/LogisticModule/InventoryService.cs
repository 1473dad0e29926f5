/*
 * Manages a catalogue of predefined materials and the per-location stock rows that point at them,
 * using Entity Framework repositories. Read methods build no-tracking queries, apply search and
 * availability filters, count the filtered set and then page it into PagedContract results, with
 * Skip 0 and Take 50 as defaults. Write methods open a transaction scope from the data context
 * provider, change rows, commit, and report changes through the material notification service.
 * Stock is keyed per landmark object and predefined material. The CSV Add and Edit entry points
 * and direct stock upserts all go through AddUpdateStockForObject, which can create a missing
 * material on the fly. When the site setting enables departments, department-scoped reads keep
 * only rows in the ids returned for the current user's department.
 */
using MiviZo.Attributes.OrderableProps;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using DomainServices.Security.Sessions;
using DomainServices.Services.ObjectManagement;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Enums;
using Enums.EntityEnums;
using Enums.PagedSort;

namespace DomainServices.LogisticModule;

/// <summary>
/// Serves the inventory interface and also the import, unique-value, add and edit contracts for
/// StockCsvContract, whose Add and Edit route into the stock upsert.
/// </summary>
public class InventoryService : global::Interfaces.LogisticModule.IInventoryService
    , IImportableEntityService<StockCsvContract>
    , IUniqueEntityService
    , IAddableEntityService<StockCsvContract>
    , IEditableEntityService<StockCsvContract>
{
    /// <summary>
    /// Stock rows, each tying one landmark object to one predefined material with Quantity,
    /// ReservedQuantity, TargetQuantity and a LastUpdated stamp.
    /// </summary>
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Stock>
        stockRepository;

    /// <summary>
    /// Material catalogue; a row that is still referenced is soft-deleted by setting DeleteDate, so
    /// reads here decide for themselves whether to filter on it.
    /// </summary>
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.PredefinedMaterial>
        predefinedMaterialRepository;

    /// <summary>
    /// Supplies the transaction scopes that each write method opens before touching repositories.
    /// </summary>
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly global::Interfaces.LogisticModule.IMaterialNotificationService materialNotificationService;
    private readonly IDepartmentStationService departmentStationService;
    private readonly ISiteSettingsProvider siteSettingsProvider;
    private readonly IUserSessionManager userSessionManager;

    /// <summary>
    /// Ordered materials, read only by the organogram-area view, which sums delivered quantities
    /// instead of stock rows.
    /// </summary>
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.OrderedMaterial>
        orderedMaterialRepository;

    public InventoryService(Framework.DataAccess.DataContext.Repositories.IRepository<Stock> stockRepository,
        Framework.DataAccess.DataContext.Repositories.IRepository<PredefinedMaterial> predefinedMaterialRepository,
        IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
        global::Interfaces.LogisticModule.IMaterialNotificationService materialNotificationService,
        IDepartmentStationService departmentStationService, ISiteSettingsProvider siteSettingsProvider,
        ILandmarkObjectShareService landmarkObjectShareService,
        Framework.DataAccess.DataContext.Repositories.IRepository<LandmarkObject> landmarkObjectRepository,
        IUserSessionManager userSessionManager,
        Framework.DataAccess.DataContext.Repositories.IRepository<OrderedMaterial> orderedMaterialRepository)
    {
        this.stockRepository = stockRepository;
        this.predefinedMaterialRepository = predefinedMaterialRepository;
        this.dataContextProvider = dataContextProvider;
        this.materialNotificationService = materialNotificationService;
        this.departmentStationService = departmentStationService;
        this.siteSettingsProvider = siteSettingsProvider;
        this.userSessionManager = userSessionManager;
        this.orderedMaterialRepository = orderedMaterialRepository;
    }

    /// <summary>
    /// Pages the material catalogue with optional search, deleted-row inclusion and exclusion of
    /// materials already stocked at a landmark; a null contract yields null rather than an empty
    /// page.
    /// </summary>
    public async Task<PagedContract<PredefinedMaterialContract, PredefinedMaterialOrderOptions>?>
        GetPredefinedMaterials(PagedPredefinedMaterialSortContract sortContract)
    {
        if (sortContract == null)
        {
            return null;
        }
       
         // The OR is evaluated per row, so IncludeDeleted set to true keeps every row and false
         // keeps only rows with no DeleteDate.
         var query = predefinedMaterialRepository.GetAll()
             .Where(x=> x.DeleteDate == null || sortContract.IncludeDeleted)
            .AsNoTracking();

        // Keeps only materials with no stock row at the given landmark; a material with no stock
        // anywhere passes, since All over an empty set is true.
        if (sortContract.ExcludeUsedByLandmark != null)
            query = query.Include(x => x.StockItems).Where(x => x.StockItems.All(s => s.LandmarkObjectId != sortContract.ExcludeUsedByLandmark.Value));

            if (!string.IsNullOrWhiteSpace(sortContract?.SearchText))
        {
           
            // Case-insensitive substring match, done by lowercasing both the name and the search
            // text.
            query = query.Where(p => p.Name.ToLower().Contains(sortContract.SearchText.ToLower()));
        }

        // Counted before ordering and paging, so TotalCount reflects the whole filtered set, not
        // just the page.
        var totalCount = await query.CountAsync();
        query = query.ApplyOrderingFromAttribute(sortContract.OrderBy, sortContract.OrderDirection);
        query =  query.Skip(sortContract?.Skip ?? 0).Take(sortContract?.Take ?? 50);

        var result = await query.ToListAsync();

        var materials = result.Select(p => new PredefinedMaterialContract
        {
            Id = p.Id,
            Name = p.Name,
            UnitOfMeasure = p.UnitOfMeasure,
            DangerousGoods = p.DangerousGoods,
        }).ToList();


        return new PagedContract<PredefinedMaterialContract, PredefinedMaterialOrderOptions>(sortContract)
            {Items = materials, TotalCount = totalCount};
    }

    /// <summary>
    /// Add-or-update keyed by Id or by case-insensitive name. If nothing matches, a material is
    /// created. A name match on a different, soft-deleted row restores that row, and a name match
    /// on a different live row is refused. Otherwise the matched row, which has the contract's Id,
    /// is updated.
    /// </summary>
    public async Task<AddOperationResultContract> AddUpdatePredefinedMaterial(PredefinedMaterialContract contract)
    {
        // Validation failures return a failed result with no id, before any transaction opens.
        if (!contract.IsValid(out var validationError))
        {
            return new AddOperationResultContract(null, false, validationError);
        }

        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }

        // Each branch below that changes data commits this scope; the name-conflict branch returns
        // without committing.
        await using var scope = dataContextProvider.CreateTransactionScope();

        // Matches either the same Id, which is an edit, or any row, deleted or not, whose name
        // equals the contract name ignoring case.
        var existing = await predefinedMaterialRepository.GetAll()
            .FirstOrDefaultAsync(p => p.Id == contract.Id || p.Name.ToLower() == contract.Name.ToLower());

        if (existing == null)
        {
            // AddPredefinedMaterial only inserts, so the commit and the Add notification follow
            // here.
            var newItem = await AddPredefinedMaterial(contract);

            await scope.CommitAsync();

            await materialNotificationService.NotifyPredefinedMaterial(newItem.Id,
                ActionTypeEnum.Add);
            return new AddOperationResultContract(newItem.Id, true, "Added new predefined material.");
        }

        // Same name, different Id and DeleteDate set: the old row is revived instead of a second
        // row with that name being created. Its Id and Name stay as they are; only the unit and
        // the dangerous-goods flag come from the contract.
        if (existing.Id != contract.Id && existing.DeleteDate.HasValue)
        {
            existing.DeleteDate = null;
            existing.UnitOfMeasure = contract.UnitOfMeasure;
            existing.DangerousGoods = contract.DangerousGoods;

            await predefinedMaterialRepository.UpdateAsync(existing);
            await scope.CommitAsync();

            await materialNotificationService.NotifyPredefinedMaterial(existing.Id, ActionTypeEnum.Update);
            return new AddOperationResultContract(existing.Id, true,
                "Restored previously deleted predefined material with updated details.");
        }

        // Same name on a live row with another Id is returned as a failure that carries the
        // conflicting row's id.
        if (existing.Id != contract.Id)
            return new AddOperationResultContract(existing.Id, false,
                "A predefined material with this name already exists.");


        // Reached only when the matched row has the contract's Id, so this is a plain edit,
        // renaming included.
        existing.Name = contract.Name;
        existing.UnitOfMeasure = contract.UnitOfMeasure;
        existing.DangerousGoods = contract.DangerousGoods;

        await predefinedMaterialRepository.UpdateAsync(existing);
        await scope.CommitAsync();
        await materialNotificationService.NotifyPredefinedMaterial(existing.Id, ActionTypeEnum.Update);
        return new AddOperationResultContract(existing.Id, true, "Updated predefined material.");
    }

    /// <summary>
    /// Pages the stock rows of one landmark object together with their material; rows without a
    /// material are dropped by the null check after the Include.
    /// </summary>
    public async Task<PagedContract<MaterialStockContract, MaterialStockOrderOptions>>
        GetStockForObject(Guid objectId,
            PagedMaterialStockSortContract sortContract)
    {
        // Ordering is applied here, before the filters below; those filters only narrow the
        // ordered query, so the order carries through to paging.
        var query = stockRepository.GetAll()
            .Where(s => s.LandmarkObjectId == objectId)
            .Include(s => s.PredefinedMaterial)
            .Where(s => s.PredefinedMaterial != null)
            .ApplyOrderingFromAttribute(sortContract)
            .AsNoTracking();

        if (!string.IsNullOrWhiteSpace(sortContract?.SearchText))
        {
            var search = sortContract.SearchText.ToLower();
            query = query.Where(s => s.PredefinedMaterial.Name.ToLower().Contains(search));
        }
        
        // Available means Quantity minus ReservedQuantity is above zero. For example, 10 with 10
        // reserved gives 0 and falls in the false branch.
        if (sortContract?.FilterAvailable != null)
        {
            if (sortContract.FilterAvailable.Value)
            {
                query = query.Where(s => s.Quantity - s.ReservedQuantity > 0);
            }
            else
            {
                query = query.Where(s => s.Quantity - s.ReservedQuantity <= 0);
            }
        }

        // This ANDs with the objectId filter above, so when LandmarkIds does not contain objectId
        // the result is empty.
        if (sortContract != null && sortContract.LandmarkIds.Any())
        {
            query = query.Where(s => sortContract.LandmarkIds.Contains(s.LandmarkObjectId));
        }

        var totalCount = await query.CountAsync();
        query = query.Skip(sortContract?.Skip ?? 0)
                     .Take(sortContract?.Take ?? 50);

        var result = await query.ToListAsync();
        // MaterialStockContract builds itself from each entity; its PredefinedMaterial navigation
        // was loaded by the Include.
        var stock = result.Select(s => new MaterialStockContract(s)).ToList();

        return new PagedContract<MaterialStockContract, MaterialStockOrderOptions>(sortContract)
        {
            Items = stock,
            TotalCount = totalCount
        };
    }

    /// <summary>
    /// Upserts the stock of one material at one landmark object. It first resolves the material by
    /// id or by name, creating the material when none is found. It then overwrites the existing
    /// stock row for that landmark and material pair, or inserts a new one.
    /// </summary>
    public async Task<AddOperationResultContract> AddUpdateStockForObject(Guid landmarkObjectId,
        UpdateStockContract? contract)
    {
        if (!contract.IsValid(out var validationError))
        {
            return new AddOperationResultContract(null, false, validationError);
        }

        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }

        await using var scope = dataContextProvider.CreateTransactionScope();

        Guid? predefinedId = null;

        // A non-empty PredefinedMaterialId wins; otherwise the material is found by name, trimmed
        // and lowercased on both sides, so " Sand " matches "sand". The name lookup does not look
        // at DeleteDate.
        var predefinedMaterial = contract.PredefinedMaterialId != Guid.Empty && contract.PredefinedMaterialId != null
            ? await predefinedMaterialRepository.GetSingleByIdAsync(contract.PredefinedMaterialId.Value)
            : await predefinedMaterialRepository.GetAll()
                .FirstOrDefaultAsync(p => p.Name.Trim().ToLower() == contract.Name.Trim().ToLower());

        // When no material was resolved, one is created from the stock contract's name, unit and
        // dangerous-goods flag, inside the same transaction as the stock row.
        if (predefinedMaterial == null)
        {
            var newContract = new PredefinedMaterialContract
            {
                Name = contract.Name,
                UnitOfMeasure = contract.UnitOfMeasure,
                DangerousGoods = contract.DangerousGoods
            };
            var newItem = await AddPredefinedMaterial(newContract);
            predefinedId = newItem.Id;
            await materialNotificationService.NotifyPredefinedMaterial(newItem.Id, ActionTypeEnum.Add);
        }
        else
        {
            predefinedId = predefinedMaterial.Id;
        }

        // Stock is matched on the pair of landmark object and material, not on any id carried by
        // the contract.
        var existing = await stockRepository.GetAll()
            .FirstOrDefaultAsync(s =>
                s.LandmarkObjectId == landmarkObjectId && s.PredefinedMaterialId == predefinedId);

        if (existing != null)
        {
            // Every quantity is replaced by the contract's value rather than added to the old one,
            // and LastUpdated is stamped in UTC.
            existing.Quantity = contract.Quantity;
            existing.ReservedQuantity = contract.ReservedQuantity;
            existing.LastUpdated = DateTime.UtcNow;
            existing.TargetQuantity = contract.TargetQuantity;

            await stockRepository.UpdateAsync(existing);
            await scope.CommitAsync();

            await materialNotificationService.NotifyStock(existing.Id, ActionTypeEnum.Update);
            return new AddOperationResultContract(existing.Id, true, "Updated existing stock entry.");
        }

        // predefinedId is assigned on both branches above, so reading .Value here does not throw.
        var newStock = new Stock
        {
            Id = Guid.NewGuid(),
            LandmarkObjectId = landmarkObjectId,
            PredefinedMaterialId = predefinedId.Value,
            Quantity = contract.Quantity,
            ReservedQuantity = contract.ReservedQuantity,
            LastUpdated = DateTime.UtcNow,
            TargetQuantity = contract.TargetQuantity
        };

        await stockRepository.AddAsync(newStock);
        await scope.CommitAsync();

        await materialNotificationService.NotifyStock(newStock.Id, ActionTypeEnum.Add);
        return new AddOperationResultContract(newStock.Id, true, "Created new stock entry.");
    }

    /// <summary>
    /// Aggregates stock per predefined material across every warehouse the caller may see, then
    /// filters, counts and pages those aggregates, ordered by name.
    /// </summary>
    public async Task<PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>>
        GetStockForDepartment(PagedMaterialInventorySortContract sortContract)
    {
        var isDepartmentsUsageEnabled =
            await siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);
        // Empty when the user has no department, which leaves no rows once departments usage is
        // enabled.
        var allValidDepartments = await GetAllValidDepartmentsForCurrentUser();
        // Example: two warehouses holding 5 (2 reserved) and 3 (0 reserved) of one material give
        // Quantity 8, ReservedQuantity 2, AvailableQuantity 6 and AvailableWarehousesCount 2.
        // Name, unit, flag and WarehouseToDisplay come from the first row of the group. An empty
        // LandmarkIds list turns the landmark filter off.
        IQueryable<MaterialInventoryContract> query =
            stockRepository.GetAll()
                .Include(x => x.PredefinedMaterial)
                .Include(x => x.LandmarkObject)
                .Where(x => !isDepartmentsUsageEnabled ||
                            (x.LandmarkObject.DepartmentStationId != null &&
                             allValidDepartments.Contains(x.LandmarkObject.DepartmentStationId.Value)))
                .Where(x => !sortContract.LandmarkIds.Any() ||
                            sortContract.LandmarkIds.Any(y => x.LandmarkObject.Id == y))
                .GroupBy(x => x.PredefinedMaterialId)
                .Select(x => new MaterialInventoryContract
                {
                    PredefinedMaterialId = x.Key,
                    Name = x.First().PredefinedMaterial.Name,
                    UnitOfMeasure = x.First().PredefinedMaterial.UnitOfMeasure,
                    Quantity = x.Sum(s => s.Quantity),
                    ReservedQuantity = x.Sum(s => s.ReservedQuantity),
                    DangerousGoods = x.First().PredefinedMaterial.DangerousGoods,
                    AvailableQuantity = x.Sum(s => s.Quantity) - x.Sum(s=>s.ReservedQuantity),
                    AvailableWarehousesCount = x.Count(),
                    WarehouseToDisplay = x.First().LandmarkObject.Name
                })
                .OrderBy(x => x.Name)
                .AsNoTracking();

        // Search and availability run on the aggregated totals, so availability is judged on the
        // summed quantities, not per warehouse.
        if (!string.IsNullOrWhiteSpace(sortContract?.SearchText))
        {
            var search = sortContract.SearchText.ToLower();
            query = query.Where(s => s.Name.ToLower().Contains(search));
        }
        if (sortContract?.FilterAvailable != null)
        {
            if (sortContract.FilterAvailable.Value)
            {
                query = query.Where(s => s.Quantity - s.ReservedQuantity > 0);
            }
            else
            {
                query = query.Where(s => s.Quantity - s.ReservedQuantity <= 0);
            }
        }

        // Counted after the filters and before paging, so TotalCount is the number of matching
        // materials, not of stock rows.
        var totalCount = await query.CountAsync();

        query = query.Skip(sortContract?.Skip ?? 0)
            .Take(sortContract?.Take ?? 50);


        var result = await query.ToListAsync();
       
        return new PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>(sortContract)
        {
            Items = result,
            TotalCount = totalCount
        };
    }

 

    /// <summary>
    /// Returns one material's totals plus a per-warehouse breakdown, limited to visible departments
    /// when departments usage is enabled. Grouping on the single requested material id gives at
    /// most one group, so the result is null when no stock row matches.
    /// </summary>
    public async Task<MaterialInventoryDetailContract> GetDetailedStockForDepartment(Guid predefinedMaterialId)
    {
        var allValidDepartments = await GetAllValidDepartmentsForCurrentUser();
        var isDepartmentsUsageEnabled =
            await siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);

        // Each landmark entry pairs that stock row's own quantity split with the landmark's
        // abbreviation, notes and contact fields.
        return await stockRepository.GetAll()
            .Include(x => x.PredefinedMaterial)
            .Include(x => x.LandmarkObject)
            .Where(x => (x.PredefinedMaterialId == predefinedMaterialId) && ((x.LandmarkObject.DepartmentStationId != null
                                                                             && allValidDepartments.Contains(x.LandmarkObject.DepartmentStationId.Value)) ||
                        (!isDepartmentsUsageEnabled)))
            .GroupBy(x => x.PredefinedMaterialId)
            .Select(x => new MaterialInventoryDetailContract
            {
                PredefinedMaterialId = x.Key,
                Name = x.First().PredefinedMaterial.Name,
                UnitOfMeasure = x.First().PredefinedMaterial.UnitOfMeasure,
                Quantity = x.Sum(s => s.Quantity),
                ReservedQuantity = x.Sum(s => s.ReservedQuantity),
                DangerousGoods = x.First().PredefinedMaterial.DangerousGoods,
                AvailableQuantity = x.Sum(s => s.Quantity) - x.Sum(s => s.ReservedQuantity),
                Landmarks = x.Select(s => new InventoryLandmarkContract
                {
                    Id = s.LandmarkObjectId,
                    Name = s.LandmarkObject.Name,
                    Quantity = s.Quantity,
                    ReservedQuantity = s.ReservedQuantity,
                    AvailableQuantity = s.Quantity - s.ReservedQuantity,
                    Abbreviation = s.LandmarkObject.Abbreviation,
                    Note = s.LandmarkObject.Notes,
                    Email = s.LandmarkObject.Email,
                    Fax = s.LandmarkObject.Fax,
                    Phone = s.LandmarkObject.Phone
                }).ToList()
            })
            .AsNoTracking()
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Hard-deletes one stock row. The landmark is included so that the removed entity, with its
    /// landmark loaded, can be passed to the Delete notification after the commit.
    /// </summary>
    public async Task<OperationResultContract> DeleteStockEntry(Guid stockId)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }

        await using var scope = dataContextProvider.CreateTransactionScope();

        var existing = await stockRepository.GetAll()
            .Include(x => x.LandmarkObject)
            .FirstOrDefaultAsync(x => x.Id == stockId);
        // An unknown id returns a failure without committing.
        if (existing == null)
            return new OperationResultContract(false, "Stock entry not found.");

        await stockRepository.DeleteAsync(existing);
        await scope.CommitAsync();

        await materialNotificationService.NotifyStock(existing.Id, ActionTypeEnum.Delete, existing: existing);

        return new OperationResultContract(true, "Stock entry deleted.");
    }

    /// <summary>
    /// Produces one entry per stock row, keyed by landmark id and carrying the material name and
    /// the landmark id as text. A landmark holding several materials therefore appears several
    /// times.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var stocks = await stockRepository.GetAll().Include(x => x.PredefinedMaterial).AsNoTracking().Select(x =>
                new
                {
                    x.LandmarkObjectId,
                    Name = x.PredefinedMaterial.Name
                })
            .ToListAsync();
        return stocks.Select(x => new UniqueValueContract(x.LandmarkObjectId,
            new List<string> {x.Name, x.LandmarkObjectId.ToString()})).ToList();
    }

    /// <summary>
    /// CSV add: requires a non-empty landmark id, then reuses the stock upsert, so adding a
    /// landmark and material pair that already exists updates it.
    /// </summary>
    public async Task<AddOperationResultContract> Add(StockCsvContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        if (addContract.LandMarkObjectId == Guid.Empty)
        {
            return new AddOperationResultContract(null, false, "LandMarkObjectId must be provided.");
        }
        return await AddUpdateStockForObject(addContract.LandMarkObjectId, addContract);
    }

    /// <summary>
    /// CSV edit: finds the current stock row by landmark and by trimmed, case-insensitive material
    /// name, then copies its material id, unit, dangerous-goods flag, id and reserved quantity into
    /// the contract. The upsert then hits that row and keeps its reserved amount, while Quantity
    /// and TargetQuantity come from the import. With no match the contract goes through unchanged
    /// and may create a row.
    /// </summary>
    public async Task<OperationResultContract> Edit(StockCsvContract editContract,
        SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        var existing = await stockRepository.GetAll().Include(x => x.PredefinedMaterial).AsNoTracking()
            .FirstOrDefaultAsync(s =>
                s.LandmarkObjectId == editContract.LandMarkObjectId && s.PredefinedMaterial.Name.Trim().ToLower() == editContract.Name.Trim().ToLower());

        if (existing != null)
        {
            // Setting PredefinedMaterialId makes the upsert resolve the material by id instead of
            // by name.
            editContract.PredefinedMaterialId = existing.PredefinedMaterialId;
            editContract.UnitOfMeasure = existing.PredefinedMaterial.UnitOfMeasure;
            editContract.DangerousGoods = existing.PredefinedMaterial.DangerousGoods;
            editContract.Id = existing.Id;
            editContract.ReservedQuantity = existing.ReservedQuantity;
        }

        return  await AddUpdateStockForObject(editContract.LandMarkObjectId, editContract);
    }
    
    /// <summary>
    /// Lists distinct landmark name and id pairs that hold any stock. They are limited to the ids
    /// the department service returns for departmentId, or include every such landmark when
    /// departments usage is disabled.
    /// </summary>
    public async Task<List<InventoryLandmarkContract>> GetInventoryFilterOptions(Guid departmentId)
    {
        var isDepartmentsUsageEnabled =
            await siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);
        var allValidDepartments = await departmentStationService.GetAllSubDepartmentIds(departmentId);
        var filterOptions = await stockRepository.GetAll()
            .Include(x => x.LandmarkObject)
            .Where(x => !isDepartmentsUsageEnabled ||
                        (x.LandmarkObject.DepartmentStationId != null &&
                         allValidDepartments.Contains(x.LandmarkObject.DepartmentStationId.Value)))
            .Select(x => new InventoryLandmarkContract
            {
                Name = x.LandmarkObject.Name,
                Id = x.LandmarkObjectId
            })
            .Distinct()
            .ToListAsync();
        return filterOptions;
    }

    /// <summary>
    /// Deletes materials in one transaction: those still referenced are soft-deleted by stamping
    /// DeleteDate, and the rest are removed. Ids that match nothing are ignored, unless none of
    /// them match, in which case a failure is returned.
    /// </summary>
    public async Task<OperationResultContract> DeletePredefinedMaterial(List<Guid> predefinedMaterialIds)
    {
        if (predefinedMaterialIds == null || !predefinedMaterialIds.Any())
        {
            return new OperationResultContract(false, "No predefined material IDs provided.");
        }

        using (dataContextProvider.CreateSharedDataContextScope())
        {
        }

        await using var scope = dataContextProvider.CreateTransactionScope();

        // Map from each id to whether it is referenced elsewhere; it is indexed once for each
        // found entity below.
        var referencedItems =
            await predefinedMaterialRepository.AreEntitiesReferencedAsync(predefinedMaterialIds);

        var entitiesToDelete = await predefinedMaterialRepository.GetAll()
            .Where(x => predefinedMaterialIds.Contains(x.Id)).ToListAsync();

        if (!entitiesToDelete.Any())
        {
            return new OperationResultContract(false, "No predefined materials found with the provided IDs.");
        }

        // Lazy filter that DeleteRangeAsync enumerates; toSoftDelete below is the complement taken
        // from the same loaded list.
        var toDelete = entitiesToDelete.Where(x => !referencedItems[x.Id]);
        await predefinedMaterialRepository.DeleteRangeAsync(toDelete);

        var toSoftDelete = entitiesToDelete.Where(x => referencedItems[x.Id]).ToList();
        foreach (var item in toSoftDelete)
        {
            item.DeleteDate = DateTime.UtcNow;
        }
        
        await predefinedMaterialRepository.UpdateRangeAsync(toSoftDelete);
        await scope.CommitAsync();

        // Each found material gets a Delete notification, whether it was removed or only
        // soft-deleted.
        foreach (var item in entitiesToDelete)
        {
            await materialNotificationService.NotifyPredefinedMaterial(item.Id, ActionTypeEnum.Delete);
        }

        return new OperationResultContract(true, $"Predefined materials deleted.");
    }

    /// <summary>
    /// Builds inventory from ordered materials instead of stock rows: orders in the given area and
    /// state with a positive delivered quantity, summed per material.
    /// </summary>
    public async Task<PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>?>
        GetStockForOrganogrammArea(Guid organogramAreaId, PagedMaterialInventorySortContract sortContract)
    {
        // A missing contract or State falls back to Completed orders.
        var stateFilter = sortContract?.State ?? MaterialOrderState.Completed;

        // An order counts when either its request or the item itself points at the area. Grouping
        // on name, unit and flag lets them be read from the key. Each row adds
        // OrganogramStockQuantity if set, else DeliveredQuantity: rows (3, 4) and (null, 4) sum to
        // 7. Nothing is reserved, so available equals quantity, and the warehouse count counts
        // distinct non-null landmark ids.
        var query = orderedMaterialRepository.GetAll()
            .Include(x => x.PredefinedMaterial)
            .Include(x => x.MaterialRequest)
            .Include(x => x.LandmarkObject)
            .Where(x => (x.MaterialRequest.OrganogramAreaId == organogramAreaId ||
                         x.OrganogramAreaId == organogramAreaId) && x.State == stateFilter &&
                        x.DeliveredQuantity.HasValue && x.DeliveredQuantity > 0)
            .GroupBy(x => new
            {
                x.PredefinedMaterialId,
                Name = x.PredefinedMaterial.Name,
                UnitOfMeasure = x.PredefinedMaterial.UnitOfMeasure,
                x.PredefinedMaterial.DangerousGoods
            })
            .Select(g => new MaterialInventoryContract
            {
                PredefinedMaterialId = g.Key.PredefinedMaterialId,
                Name = g.Key.Name,
                UnitOfMeasure = g.Key.UnitOfMeasure,
                Quantity = g.Sum(s => s.OrganogramStockQuantity ?? s.DeliveredQuantity ?? 0),
                ReservedQuantity = 0,
                DangerousGoods = g.Key.DangerousGoods,
                AvailableQuantity = g.Sum(s => s.OrganogramStockQuantity ?? s.DeliveredQuantity ?? 0),
                AvailableWarehousesCount = g.Select(s => s.LandmarkObjectId)
                    .Where(id => id.HasValue)
                    .Distinct()
                    .Count(),
                WarehouseToDisplay = g
                    .Where(s => s.LandmarkObject != null)
                    .Select(s => s.LandmarkObject.Name)
                    .FirstOrDefault()
            })
            .AsNoTracking();


        if (!string.IsNullOrWhiteSpace(sortContract?.SearchText))
        {
            var search = sortContract.SearchText.ToLower();
            query = query.Where(s => s.Name.ToLower().Contains(search));
        }
        
        // Ordering runs on the aggregated contract fields, after the search and before counting
        // and paging.
        query= query.ApplyOrderingFromAttribute(sortContract);

        var totalCount = await query.CountAsync();

        query = query.Skip(sortContract?.Skip ?? 0)
            .Take(sortContract?.Take ?? 50);


        var result = await query.ToListAsync();

        return new PagedContract<MaterialInventoryContract, MaterialInventoryOrderOptions>(sortContract)
        {
            Items = result,
            TotalCount = totalCount
        };
    }


    /// <summary>
    /// Inserts a material without committing or notifying; both callers commit and send the Add
    /// notification themselves. The id returned by AddAsync is written back onto the entity, so
    /// callers can read newEntity.Id.
    /// </summary>
    private async Task<PredefinedMaterial> AddPredefinedMaterial(PredefinedMaterialContract contract)
    {
        var newEntity = new PredefinedMaterial
        {
            Name = contract.Name,
            UnitOfMeasure = contract.UnitOfMeasure,
            DangerousGoods = contract.DangerousGoods,
        };

        var id = await predefinedMaterialRepository.AddAsync(newEntity);
        newEntity.Id = id;

        return newEntity;
    }

    /// <summary>
    /// Returns the ids the department service gives for the session user's department, or an empty
    /// list when the session has no department.
    /// </summary>
    private async Task<List<Guid>> GetAllValidDepartmentsForCurrentUser()
    {
        var userSessionContract = await userSessionManager.GetCurrentUserSession();
        if (userSessionContract.DepartmentStationId == null)
        {
            return [];
        }

        return await departmentStationService.GetAllSubDepartmentIds(userSessionContract.DepartmentStationId.Value);
    }
}
