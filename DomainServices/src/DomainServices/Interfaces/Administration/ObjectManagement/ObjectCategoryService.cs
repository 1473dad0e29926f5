/*
 * Manages landmark object categories and the landmark object types filed under them, using two
 * repositories and a synchronization subservice that publishes events. The category tree is built
 * from non-deleted categories whose type names have been localized. Each category node then gets
 * its types added as children, and types with no category are appended as root nodes. Deletes set
 * DeleteDate, save the change and publish a delete event. Placement changes rebuild the tree
 * through GetCategoryTree after the update and return it in the result.
 */
namespace DomainServices.Interfaces.Administration.ObjectManagement;

using global::Common.Enums.EntityEnums;
using global::Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Services.ObjectManagement;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using global::Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

/// <summary>
/// Service to manage Objct Categories and Types.
/// </summary>
public class ObjectCategoryService : IObjectCategoryService
{
    private readonly IRepository<DomainModel.Entitites.LandmarkObjectCategory> objectCategoryRepository;
    private readonly IRepository<DomainModel.Entitites.LandmarkObjectType> landmarkObjectTypeRepository;
    private readonly IObjectCategorySynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    /// <summary>
    /// Turns category entities into ObjectCategoryTreeContract nodes and carries out reorder and
    /// re-parent changes on categories.
    /// </summary>
    private readonly ITreeBuilderService<DomainModel.Entitites.LandmarkObjectCategory, DomainServices.Contracts.Administration.MapLayers.ObjectCategoryTreeContract>
    treeBuilderService;
    private readonly ILocalizationProvider localizationProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectCategoryService"/> class.
    /// </summary>
    /// <param name="objectCategoryRepository">Landmark object category repository.</param>
    /// <param name="synchronizationSubservice">Synchronization subservice.</param>
    /// <param name="dataContextProvider">Data context provider.</param>
    /// <param name="treeBuilderService">Tree Builder service.</param>
    /// <param name="landmarkObjectTypeRepository">Landmark object type repository.</param>
    /// <param name="localizationProvider">Localization Provider.</param>
    public ObjectCategoryService(
    IRepository<DomainModel.Entitites.LandmarkObjectCategory> objectCategoryRepository,
     IObjectCategorySynchronizationSubservice synchronizationSubservice,
     IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
    ITreeBuilderService<DomainModel.Entitites.LandmarkObjectCategory, DomainServices.Contracts.Administration.MapLayers.ObjectCategoryTreeContract>
     treeBuilderService,
     IRepository<DomainModel.Entitites.LandmarkObjectType> landmarkObjectTypeRepository,
     ILocalizationProvider localizationProvider)
    {
        this.objectCategoryRepository = objectCategoryRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
        this.treeBuilderService = treeBuilderService;
        this.landmarkObjectTypeRepository = landmarkObjectTypeRepository;
        this.localizationProvider = localizationProvider;
    }

    /// <inheritdoc/>
    public async Task<List<DomainServices.Contracts.Administration.MapLayers.ObjectCategoryTreeContract>> GetCategoryTree()
    {
        // The filtered Include keeps deleted types out of each category's type list, and the outer
        // Where drops deleted categories, so deleted items never reach the tree.
        var categories = await this.objectCategoryRepository.GetAll().Include(x => x.LandmarkObjectTypes.Where(q => q.DeleteDate == null)).Where(x => x.DeleteDate == null)
            .OrderBy(x => x.Name).ToListAsync();
        // Type names are overwritten in memory with their localized form, so the tree builder and
        // every node it creates see translated names.
        categories = categories.Select(x =>
                  {
                      x.LandmarkObjectTypes = x.LandmarkObjectTypes.Select(lType =>
                     {
                         lType.Name = lType.GetName(this.localizationProvider);
                         return lType;
                     }).ToList();
                      return x;
                  }).ToList();

        var treeContracts = this.treeBuilderService.Build(categories);
        // Types with no CategoryId belong to no category node, so they are loaded separately and
        // become root nodes below.
        var landmarkObjectTypes = await this.landmarkObjectTypeRepository.GetAll().Where(x => x.DeleteDate == null && x.CategoryId == null).OrderBy(x => x.Name).ToListAsync();

        // GetTargetGroup searches the whole tree for each category's node, however deep it sits.
        // Its TypesAsCategory entries are then appended to Children, so types appear as leaves
        // beside subcategories. A category with no node in the tree is skipped.
        foreach (var category in categories)
        {
            DomainServices.Contracts.Administration.MapLayers.ObjectCategoryTreeContract target = this.GetTargetGroup(treeContracts, category.Id);
            if (target != null)
            {
                target.Children.AddRange(target.TypesAsCategory);
            }
        }

        // Each uncategorized type becomes a root node with Type set to "Type" and no parent.
        // IsPredefined copies SkipInitialSynchronization, the same flag that makes
        // DeleteCategoriesAndTypes refuse the delete.
        foreach (var entity in landmarkObjectTypes)
        {
            var contract = new DomainServices.Contracts.Administration.MapLayers.ObjectCategoryTreeContract();
            contract.Name = entity.GetName(this.localizationProvider);
            contract.Type = "Type";
            contract.Id = entity.Id;
            contract.ParentId = null;
            contract.LandmarkObjectType = new DomainServices.Contracts.Administration.ObjectManagement.LandmarkObjectTypeFormInputContract
            {
                Id = entity.Id,
                Name = entity.GetName(this.localizationProvider),
                SymbolId = entity.SymbolId,
                SystemType = entity.SystemType,
                CategoryId = entity.CategoryId,
                DeleteDate = entity.DeleteDate,
                ExternalId = entity.ExternalId,
                IsPredefined = entity.SkipInitialSynchronization,
            };
            treeContracts.Add(contract);
        }

        // LINQ OrderBy is stable, so nodes with equal Order keep their insertion order: tree nodes
        // first, then uncategorized types sorted by name. The type nodes never set Order, so they
        // keep the contract's default.
        return treeContracts.OrderBy(q => q.Order).ToList();
    }

    /// <summary>
    /// Depth-first, pre-order search: a node is checked before its children, and the first match is
    /// returned. For the tree [A{B}] and B's id, A fails, the recursion into A.Children returns B,
    /// and the loop stops. It returns null when no node matches.
    /// </summary>
    private DomainServices.Contracts.Administration.MapLayers.ObjectCategoryTreeContract GetTargetGroup(List<DomainServices.Contracts.Administration.MapLayers.ObjectCategoryTreeContract> tree, Guid id)
    {
        foreach (var group in tree)
        {
            if (group.Id == id)
            {
                return group;
            }

            var res = this.GetTargetGroup(group.Children, id);
            if (res != null) return res;
        }

        return null;
    }

    /// <inheritdoc/>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // Only the id list filters this query, so ids that match no category are ignored.
        // Categories that are already deleted are matched too and get a new DeleteDate.
        List<DomainModel.Entitites.LandmarkObjectCategory> categories = await this.objectCategoryRepository
             .GetMany(e => deleteContract.Ids.Contains(e.Id))
             .ToListAsync();

        // When nothing matches, nothing is saved or published, yet success is still returned.
        if (categories.Any())
        {
            // One timestamp, the caller's dateDeleted when one is given, is taken so every entity in
            // the batch and the published event get the same DeleteDate.
            DateTime deleteDate = dateDeleted ?? DateTime.UtcNow;
            categories.ForEach(d => d.DeleteDate = deleteDate);
            await this.objectCategoryRepository.UpdateRangeAsync(categories);

            // The event carries the full request contract but only the SiteId of the first loaded
            // category.
            await this.synchronizationSubservice.PublishDeleteEvent(deleteContract, deleteDate, categories.First().SiteId);
        }

        return new OperationResultContract(true, "");
    }

    /// <inheritdoc/>
    public async Task<OperationResultContract> DeleteCategoriesAndTypes(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // The using block disposes the scope on every exit, including the exception thrown below.
        using (this.dataContextProvider.CreateSharedDataContextScope())
        {
            // The same id list is matched against both tables, so one request can name categories
            // and types together.
            List<DomainModel.Entitites.LandmarkObjectCategory> categories = await this.objectCategoryRepository
                 .GetMany(e => deleteContract.Ids.Contains(e.Id))
                 .ToListAsync();

            List<DomainModel.Entitites.LandmarkObjectType> landmarkObjectTypes = await this.landmarkObjectTypeRepository
                 .GetMany(e => deleteContract.Ids.Contains(e.Id))
                 .ToListAsync();

            // This check runs before the categories in the same request are soft-deleted, so a
            // request mixing categories with a predefined type changes nothing.
            if (landmarkObjectTypes.Any(x => x.SkipInitialSynchronization))
            {
                throw new InvalidOperationException("Cannot delete predefined LandmarkObjectType.");
            }

            // Categories and types each compute their own deleteDate. Without dateDeleted, the two
            // UtcNow reads can differ.
            if (categories.Any())
            {
                DateTime deleteDate = dateDeleted ?? DateTime.UtcNow;
                categories.ForEach(d => d.DeleteDate = deleteDate);
                await this.objectCategoryRepository.UpdateRangeAsync(categories);

                await this.synchronizationSubservice.PublishDeleteEvent(deleteContract, deleteDate, categories.First().SiteId);
            }

            if (landmarkObjectTypes.Any())
            {
                DateTime deleteDate = dateDeleted ?? DateTime.UtcNow;
                landmarkObjectTypes.ForEach(d => d.DeleteDate = deleteDate);
                await this.landmarkObjectTypeRepository.UpdateRangeAsync(landmarkObjectTypes);

                // A second delete event is published with the same full contract, this time with
                // the SiteId of the first type.
                await this.synchronizationSubservice.PublishDeleteEvent(deleteContract, deleteDate, landmarkObjectTypes.First().SiteId);
            }

            return new OperationResultContract(true, "");
        }
    }

    /// <inheritdoc/>
    public async Task<AddOperationResultContract> Add(ObjectCategoryContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        using (this.dataContextProvider.CreateSharedDataContextScope())
        {
            // The caller's parameters are wrapped together with a true flag, and the Id returned
            // by the subservice is reported as the new entity's id.
            var res = await this.synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            return new AddOperationResultContract(res.Id, true, "");
        }
    }

    /// <inheritdoc/>
    public async Task<OperationResultContract> Edit(ObjectCategoryContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        using (this.dataContextProvider.CreateSharedDataContextScope())
        {
            await this.synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
            return new OperationResultContract(true, "");
        }
    }

    /// <inheritdoc />
    public async Task<ObjectCategoryPlacementChangeResult> ChangeOrder(TreeNodeOrderChangeContract contract, DateTime? dateModified = null)
    {
        using (this.dataContextProvider.CreateSharedDataContextScope())
        {
            // Unlike GetCategoryTree, this Include is unfiltered, so each category comes with all
            // of its types, deleted ones included.
            var categories = await this.objectCategoryRepository.GetAll().Where(x => x.DeleteDate == null).Include(q => q.LandmarkObjectTypes).ToListAsync();

            // The tree builder applies the reorder through the category repository.
            await this.treeBuilderService.ChangeOrder(contract, this.objectCategoryRepository, categories, dateModified);

            // The tree is rebuilt after the change so the returned order reflects the new
            // positions.
            var changedCategories = await this.GetCategoryTree();
            // Reordering and re-parenting both publish the ObjectCategory_ChangeParent event type.
            await this.synchronizationSubservice.PublishCustomUpdateEvent(contract, global::Common.Enums.EntityEnums.SynchronizationEventType.ObjectCategory_ChangeParent, dateModified ?? DateTime.UtcNow);

            return new ObjectCategoryPlacementChangeResult
            {
                UpdatedOrder = changedCategories.OrderBy(q => q.Order).ToList(),
            };
        }
    }

    /// <inheritdoc />
    public async Task<ObjectCategoryPlacementChangeResult> ChangeParent(ObjectCategoryParentChangeContract contract, int newOrder = default, DateTime? dateModified = null)
    {
        using (this.dataContextProvider.CreateSharedDataContextScope())
        {
            // Only categories are loaded here; their types are not included.
            var categories = await this.objectCategoryRepository.GetAll().Where(x => x.DeleteDate == null).ToListAsync();
            // This is the tree as it stands before the change, and it is passed to the tree
            // builder.
            var treeContracts = await this.GetCategoryTree();

            // ObjectCategoryId is first looked up as a type id. If a type matches, only its
            // CategoryId changes. Otherwise the id is treated as a category and the tree builder
            // re-parents it.
            var changingObject = await this.landmarkObjectTypeRepository.GetAll()
                        .FirstOrDefaultAsync(q => q.Id == contract.ObjectCategoryId);

            if (changingObject != null)
            {
                changingObject.CategoryId = contract.NewObjectCategoryId;
                await this.landmarkObjectTypeRepository.UpdateAsync(changingObject);
            }
            else
            {
                await this.treeBuilderService.ChangeParent(categories, contract.ObjectCategoryId, contract.NewObjectCategoryId, this.objectCategoryRepository, treeContracts);
            }

            var changedCategories = await this.GetCategoryTree();
            // The event and its timestamp are published after the rebuilt tree has been read.
            await this.synchronizationSubservice.PublishCustomUpdateEvent(contract, global::Common.Enums.EntityEnums.SynchronizationEventType.ObjectCategory_ChangeParent, dateModified ?? DateTime.UtcNow);

            // GetCategoryTree already sorts by Order, so the list is returned as is.
            return new ObjectCategoryPlacementChangeResult
            {
                UpdatedOrder = changedCategories,
            };
        }
    }

    /// <inheritdoc />
    public async Task<bool> DoesLandmarkObjectCategoryExist(string name, Guid? excludeId)
    {
        // Only the input name is trimmed; stored names are compared as they are. Deleted
        // categories never count as duplicates. When excludeId is given, that record is skipped,
        // so an edit does not clash with its own name.
        return await this.objectCategoryRepository.AnyAsync(x =>
                x.Name == name.Trim()
                && !x.DeleteDate.HasValue
                && x.Id != excludeId);
    }

    /// <inheritdoc />
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only Id and Name are projected, with no tracking. Each category becomes a
        // UniqueValueContract holding a one-element list with its name.
        var categories = await this.objectCategoryRepository.GetAll().AsNoTracking().Where(q => q.DeleteDate == null).Select(x => new { x.Id, x.Name }).ToListAsync();
        return categories.Select(x => new UniqueValueContract(x.Id, new List<string>() { x.Name })).ToList();
    }

    /// <inheritdoc/>
    public async Task<IList<ObjectCategoryImportContract>> GetEntitesToExport(List<Guid> entityIds = null)
    {
        // A null or empty entityIds exports every non-deleted category. Otherwise only the listed
        // ids that are not deleted are exported.
        var query = this.objectCategoryRepository.GetAll().Where(q => q.DeleteDate == null);

        if (entityIds != null && entityIds.Any())
            query = query.Where(q => entityIds.Contains(q.Id));
        return await query.Include(q => q.LandmarkObjectTypes).Include(q => q.Parent).Include(q => q.Children).Select(q => new ObjectCategoryImportContract(q)).ToListAsync();
    }
}
