/*
 * Manages predefined map layers: it lists and reads them as contracts, builds the add/edit forms,
 * adds, edits and deletes them, and exports them. Reads go straight through the layer repository
 * and project to contracts. The general lists leave out soft-deleted rows and the Hydrants and
 * GridLayer types. Those two types are read through their own getters, whose type choices depend
 * on license flags. Add and Edit hand the write to the synchronization subservice inside a shared
 * data-context scope and a transaction, commit, and only then publish the stored events.
 * DeleteMany removes group links and then layers through the repositories and publishes one delete
 * event.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.GridLayer;
using DomainServices.Contracts.Administration.Hydrants;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Licensing;
using Microsoft.EntityFrameworkCore;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace DomainServices.Services.Administration.MapLayers;

internal class MapPredefinedLayerService : IMapPredefinedLayerService
{
    private readonly IRepository<MapPredefinedLayer> predefinedLayerRepository;
    private readonly IRepository<MapPredefinedLayerGroupLayer> predefinedLayerGroupLayerRepository;
    /// <summary>
    /// Does the actual insert and update for Add and Edit, holds the events raised by them until
    /// PublishStoredEvents is called, and publishes the delete event for DeleteMany.
    /// </summary>
    private readonly IMapPredefinedLayerSynchronizationSubservice synchronizationSubservice;
    /// <summary>
    /// Supplies the shared context scope and the transaction scope that Add and Edit open around
    /// the subservice call, so that its changes are committed together by one CommitAsync.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly ILicenseManager licenseManager;
    private readonly ICurrentUserSessionDataProvider userSessionProvider;
    public MapPredefinedLayerService(IRepository<MapPredefinedLayer> predefinedLayerRepository, IRepository<MapPredefinedLayerGroupLayer> predefinedLayerGroupLayerRepository, IMapPredefinedLayerSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider, ILicenseManager licenseManager, ICurrentUserSessionDataProvider userSessionProvider)
    {
        this.predefinedLayerRepository = predefinedLayerRepository;
        this.predefinedLayerGroupLayerRepository = predefinedLayerGroupLayerRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
        this.licenseManager = licenseManager;
        this.userSessionProvider = userSessionProvider;
    }

    /// <summary>
    /// Rows with a DeleteDate are skipped, and Hydrants and GridLayer layers are left out because
    /// GetHydrantsLayerAsync and GetGridLayerAsync read them. The result is sorted by Name and the
    /// projection runs in the query. A null LayerProcessingStatus stays null instead of becoming an
    /// enum contract.
    /// </summary>
    public async Task<List<GetMapPredefinedLayerContract>> GetAll()
    {
        return await predefinedLayerRepository.GetMany(x => x.DeleteDate == null && x.LayerType != PredefinedMapLayerTypeEnum.Hydrants && x.LayerType != PredefinedMapLayerTypeEnum.GridLayer)
                                              .OrderBy(x => x.Name)
                                              .Select(x => new GetMapPredefinedLayerContract
                                                           {
                                                               Id = x.Id,
                                                               Url = x.Url,
                                                               FileName = x.FileName,
                                                               PortalItemId = x.PortalItemId,
                                                               Name = x.Name,
                                                               LoadAutomaticallyOnMap = x.LoadAutomaticallyOnMap,
                                                               LayerType = new EnumContract<PredefinedMapLayerTypeEnum>(x.LayerType),
                                                               LayerProcessingStatus = x.LayerProcessingStatus.HasValue ? new EnumContract<OfflineMapsServerFileStatusEnum>(x.LayerProcessingStatus.Value) : null,
                                                               OfflineMapsServerFileName = x.OfflineMapsServerFileName,
                                                               Visible = x.Visible,
                                                               VisibleSublayers = x.VisibleSublayers,
                                                               LayerFromUrlType = x.LayerFromUrlType,
                                                               ArcGISOnlineLayerType = x.ArcGISOnlineLayerType,
                                                               IsCockpitLayer = x.IsCockpitLayer,
                                                               UrlLayerType = x.UrlLayerType
                                                           })
                                              .ToListAsync();
    }

    public async Task<List<GetMapPredefinedLayerContract>> GetAllNotUnderGroup()
    {
        // Loads every layer id that appears in any group link into memory first, so that the
        // following Contains can be sent to the database as a list of values. Example: with layers
        // A, B and C and one link pointing at B, the result is A and C sorted by name.
        var layerIds = await predefinedLayerGroupLayerRepository.GetAll().Select(x => x.MapPredefinedLayerId).ToListAsync();
        return await predefinedLayerRepository.GetMany(x => x.DeleteDate == null && x.LayerType != PredefinedMapLayerTypeEnum.Hydrants && x.LayerType != PredefinedMapLayerTypeEnum.GridLayer && !layerIds.Contains(x.Id))
                                              .OrderBy(x => x.Name)
                                              .Select(x => new GetMapPredefinedLayerContract
                                                           {
                                                               Id = x.Id,
                                                               Url = x.Url,
                                                               FileName = x.FileName,
                                                               PortalItemId = x.PortalItemId,
                                                               Name = x.Name,
                                                               LoadAutomaticallyOnMap = x.LoadAutomaticallyOnMap,
                                                               LayerType = new EnumContract<PredefinedMapLayerTypeEnum>(x.LayerType),
                                                               LayerProcessingStatus = x.LayerProcessingStatus.HasValue ? new EnumContract<OfflineMapsServerFileStatusEnum>(x.LayerProcessingStatus.Value) : null,
                                                               OfflineMapsServerFileName = x.OfflineMapsServerFileName,
                                                               Visible = x.Visible,
                                                               VisibleSublayers = x.VisibleSublayers,
                                                               LayerFromUrlType = x.LayerFromUrlType,
                                                               ArcGISOnlineLayerType = x.ArcGISOnlineLayerType,
                                                               IsCockpitLayer = x.IsCockpitLayer,
                                                               UrlLayerType = x.UrlLayerType
                                                           })
                                              .ToListAsync();
    }

    /// <summary>
    /// Builds the form without touching the database: it lists every value of the layer-type and
    /// URL-layer-type enums for the client to choose from.
    /// </summary>
    public MapPredefinedLayerFormContract GetForm()
    {
        var form = new MapPredefinedLayerFormContract();
        form.LayerTypes = EnumHelper.GetEnumContractList<PredefinedMapLayerTypeEnum>();
        form.LayerFromUrlTypes = EnumHelper.GetEnumContractList<LayerFromUrlTypeEnum>();
        return form;
    }

    public async Task<MapPredefinedLayerFormContract> GetEditForm(Guid id)
    {
        // Reuses GetForm so the edit form offers the same type lists as the add form, then fills
        // in the stored layer.
        var form = GetForm();
        var layer = await predefinedLayerRepository.GetSingleAsync(l => l.Id == id);
        form.Layer = new AddEditMapPredefinedLayerContract
                     {
                         Id = layer.Id,
                         Name = layer.Name,
                         Url = layer.Url,
                         FileName = layer.FileName,
                         LayerType = layer.LayerType,
                         LoadAutomaticallyOnMap = layer.LoadAutomaticallyOnMap,
                         LayerProcessingStatus = layer.LayerProcessingStatus,
                         OfflineMapsServerFileName = layer.OfflineMapsServerFileName,
                         Visible = layer.Visible,
                         VisibleSublayers = layer.VisibleSublayers,
                         PortalItemId = layer.PortalItemId,
                         LayerFromUrlType = layer.LayerFromUrlType,
                         ArcGISOnlineLayerType = layer.ArcGISOnlineLayerType,
                         UrlLayerType = layer.UrlLayerType,
                         UserName = layer.UserName,
                         PasswordExists = !string.IsNullOrEmpty(layer.Password)
                     };
        return form;
    }

    public async Task<AddOperationResultContract> Add(MapPredefinedLayerInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        // The session is read before the duplicate check because a site match also counts as a
        // duplicate.
        var userSession = await userSessionProvider.GetCurrentUserSessionData();

        // Because && binds tighter than ||, each check is true when the type-specific key (portal
        // item, URL or server file name) matches within the same GroupId, or when the session has
        // a SiteId and a layer of that site already has the same Name. For example, a new Url
        // layer with a fresh URL but the name of an existing layer in the session's site is
        // rejected. Other layer types skip the check.
        bool duplicateExists = addContract.LayerType switch
                               {
                                   PredefinedMapLayerTypeEnum.ArcGISOnline      => await predefinedLayerRepository.AnyAsync(x => x.PortalItemId == addContract.PortalItemId && x.GroupId == addContract.GroupId || userSession.SiteId != null && userSession.SiteId == x.SiteId && addContract.Name == x.Name),
                                   PredefinedMapLayerTypeEnum.Url     => await predefinedLayerRepository.AnyAsync(x => x.Url == addContract.Url && x.GroupId == addContract.GroupId || userSession.SiteId != null && userSession.SiteId == x.SiteId && addContract.Name == x.Name),
                                   PredefinedMapLayerTypeEnum.File    => await predefinedLayerRepository.AnyAsync(x => x.OfflineMapsServerFileName == addContract.OfflineMapsServerFileName && x.GroupId == addContract.GroupId || userSession.SiteId != null && userSession.SiteId == x.SiteId && addContract.Name == x.Name),
                                   PredefinedMapLayerTypeEnum.GeoPortal => await predefinedLayerRepository.AnyAsync(x => x.OfflineMapsServerFileName == addContract.OfflineMapsServerFileName && x.GroupId == addContract.GroupId || userSession.SiteId != null && userSession.SiteId == x.SiteId && addContract.Name == x.Name),
                                   _                                                 => false
                               };

        // On a duplicate nothing is written and the result carries Guid.Empty with the success
        // flag false.
        if (duplicateExists)
            return new AddOperationResultContract(Guid.Empty, false, "Der Layer konnte nicht hingzugefügt werden da er bereits vorhanden ist.");

        // The subservice call runs inside both scopes, so its writes are committed only by
        // scope.CommitAsync. If it throws, the commit is never reached and no events are
        // published.
        using (dataContextProvider.CreateSharedDataContextScope())
        await using (var scope = dataContextProvider.CreateTransactionScope())
        {
            // The false passed here goes into the creation parameters together with any
            // caller-supplied sync parameters, which stay null for an ordinary add.
            var entity = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, false));

            // save changes before publishing the event to database
            await scope.CommitAsync();

            // publish events after successful addition
            // this also signals a successful synchronization
            await synchronizationSubservice.PublishStoredEvents();

            // The returned id is the one of the entity created by the subservice, not anything
            // from the input contract.
            return new AddOperationResultContract(entity.Id, true, "");
        }
    }

    /// <summary>
    /// Follows the same scope, commit and publish order as Add, but without a duplicate check. The
    /// update itself and its validation happen in the subservice.
    /// </summary>
    public async Task<OperationResultContract> Edit(MapPredefinedLayerInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        await using (var scope = dataContextProvider.CreateTransactionScope())
        {
            await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, false));

            // save changes before publishing the event to database
            await scope.CommitAsync();

            // publish events after successful change
            // this also signals a successful synchronization
            await synchronizationSubservice.PublishStoredEvents();
            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Runs outside a transaction scope: the link deletion and the layer deletion are separate
    /// repository calls.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // Links are removed first so that no group link still refers to a layer that is deleted on
        // the next line.
        await DeletePredefinedLayerGroupLayers(deleteContract);
        // Ids that match no layer are ignored. If none match, nothing is deleted and no event is
        // sent, but the result is still a success.
        var layers = await predefinedLayerRepository.GetMany(a => deleteContract.Ids.Contains(a.Id)).ToListAsync();
        await predefinedLayerRepository.DeleteRangeAsync(layers);

        if (layers.Any())
            await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, layers.First().SiteId);

        return new OperationResultContract();
    }

    private async Task DeletePredefinedLayerGroupLayers(ListIdsContract deleteContract)
    {
        // Matches through the Layer navigation's Id, so every link of each requested layer is
        // selected, whatever group it belongs to.
        var predefinedLayerGroupLayers = await predefinedLayerGroupLayerRepository.GetMany(s => deleteContract.Ids.Contains(s.Layer.Id)).ToListAsync();
        if (predefinedLayerGroupLayers.Any())
        {
            await predefinedLayerGroupLayerRepository.DeleteRangeAsync(predefinedLayerGroupLayers);
        }
    }

    /// <summary>
    /// Only the incoming name is trimmed, and the stored names are compared as they are. A null
    /// excludeId compares unequal to every Guid, so all layers are checked. Passing the edited
    /// layer's id stops it from matching its own name. Soft-deleted layers are not filtered out
    /// here.
    /// </summary>
    public async Task<bool> IsExistingName(string name, Guid? excludeId)
    {
        return await predefinedLayerRepository.AnyAsync(x => x.Name == name.Trim() && x.Id != excludeId);
    }

    public async Task<GetHydrantsLayerContract> GetHydrantsLayerAsync()
    {
        // Takes the first Hydrants-type layer without a DeleteDate filter. The license-filtered
        // type list is loaded whether or not one exists.
        var hydrants = await predefinedLayerRepository.GetFirstOrDefaultAsync(x => x.LayerType == PredefinedMapLayerTypeEnum.Hydrants);
        var hydrantsLayerTypes = await GetHydrantsLayerTypes();

        // With no hydrants layer, the contract carries only the allowed types and leaves
        // SelectedHydrantsLayer unset.
        if (hydrants == null)
        {
            return new GetHydrantsLayerContract
                   {
                       HydrantsLayerTypes = hydrantsLayerTypes
                   };
        }

        return new GetHydrantsLayerContract
               {
                   SelectedHydrantsLayer = new AddEditHydrantsLayerContract
                                           {
                                               Id = hydrants.Id,
                                               Url = hydrants.Url,
                                               FileName = hydrants.FileName,
                                               PortalItemId = hydrants.PortalItemId,
                                               Name = hydrants.Name,
                                               OfflineMapsServerFileName = hydrants.OfflineMapsServerFileName,
                                               Visible = hydrants.Visible,
                                               UrlLayerType = hydrants.UrlLayerType,
                                               VisibleSublayers = hydrants.VisibleSublayers,
                                               ArcGISOnlineLayerType = hydrants.ArcGISOnlineLayerType,
                                               HydrantsLayerType = hydrants.HydrantsLayerType!.Value
                                           },
                   HydrantsLayerTypes = hydrantsLayerTypes
               };
    }

    public async Task<GetGridLayerContract> GetGridLayerAsync()
    {
        // Like the hydrants getter this takes the first GridLayer-type row, but a missing layer
        // becomes a null SelectedGridLayer in the same return statement.
        var gridLayers = await predefinedLayerRepository.GetFirstOrDefaultAsync(x => x.LayerType == PredefinedMapLayerTypeEnum.GridLayer);
        var gridLayerTypes = await GetGridLayerTypes();

        return new GetGridLayerContract
               {
                   SelectedGridLayer = gridLayers == null
                                           ? null
                                           : new AddEditGridLayerContract
                                             {
                                                 Id = gridLayers.Id,
                                                 Url = gridLayers.Url,
                                                 FileName = gridLayers.FileName,
                                                 PortalItemId = gridLayers.PortalItemId,
                                                 Name = gridLayers.Name,
                                                 OfflineMapsServerFileName = gridLayers.OfflineMapsServerFileName,
                                                 Visible = gridLayers.Visible,
                                                 VisibleSublayers = gridLayers.VisibleSublayers,
                                                 ArcGISOnlineLayerType = gridLayers.ArcGISOnlineLayerType,
                                                 GridLayerType = gridLayers.GridLayerType ?? GridLayerTypeEnum.Line,
                                                 UrlLayerType = gridLayers.UrlLayerType
                                             },
                   GridLayerTypes = gridLayerTypes
               };
    }

    /// <summary>
    /// Unlike GetAll, this deferred query includes soft-deleted rows and every layer type. It is
    /// only ordered by Name, so callers add their own filters.
    /// </summary>
    public IQueryable<MapPredefinedLayer> CreateGetAllQuery()
    {
        var predefinedMapLayers = predefinedLayerRepository.GetAll()
                                                           .OrderBy(b => b.Name);
        return predefinedMapLayers;
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only Id and Name are read, without change tracking. Each name is then wrapped in memory
        // into a one-element list, because UniqueValueContract takes a list of values per id.
        var entities = await CreateGetAllQuery().AsNoTracking()
                                                .Select(x => new
                                                             {
                                                                 x.Id,
                                                                 x.Name
                                                             })
                                                .ToListAsync();

        return entities.Select(x => new UniqueValueContract(x.Id, new List<string>
                                                                  {
                                                                      x.Name
                                                                  })).ToList();
    }

    public async Task<List<EnumContract<HydrantsLayerTypeEnum>>> GetHydrantsLayerTypes()
    {
        // The license is loaded on each call. The all-options flag is checked first, so it wins
        // when both flags are set.
        var license = await licenseManager.GetLicense();
        var allTypes = EnumHelper.GetEnumContractList<HydrantsLayerTypeEnum>();

        if (license.Features.AdministrationTacticalMapHydrantLayerWithAllOptions)
        {
            return allTypes;
        }

        if (license.Features.AdministrationTacticalMapHydrantLayerWithRestrictedOptions)
        {
            // The restricted license allows only OpenFireMap and File. A license with neither flag
            // gets an empty list, so no hydrants type can be offered.
            var allowedTypeValues = new[] { HydrantsLayerTypeEnum.OpenFireMap, HydrantsLayerTypeEnum.File };
            return allTypes.Where(type => allowedTypeValues.Contains(type.Value)).ToList();
        }

        return new List<EnumContract<HydrantsLayerTypeEnum>>();
    }

    public async Task<List<EnumContract<GridLayerTypeEnum>>> GetGridLayerTypes()
    {
        // Reads the same two hydrant-layer license flags as GetHydrantsLayerTypes. Full options
        // give every grid type, the restricted flag gives Polygon and Line, and neither gives an
        // empty list.
        var license = await licenseManager.GetLicense();
        var allTypes = EnumHelper.GetEnumContractList<GridLayerTypeEnum>();

        if (license.Features.AdministrationTacticalMapHydrantLayerWithAllOptions)
        {
            return allTypes;
        }

        if (license.Features.AdministrationTacticalMapHydrantLayerWithRestrictedOptions)
        {
            var allowedTypeValues = new[] { GridLayerTypeEnum.Polygon, GridLayerTypeEnum.Line };
            return allTypes.Where(type => allowedTypeValues.Contains(type.Value)).ToList();
        }

        return new List<EnumContract<GridLayerTypeEnum>>();
    }

    public async Task<IList<MapPredefinedLayerInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        // Export always skips soft-deleted layers. A null or empty id list exports every remaining
        // layer, and otherwise only the listed ids are exported, sorted by Name.
        var query = CreateGetAllQuery().Where(s => s.DeleteDate == null);
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));
        // Each entity is turned into an input contract through that contract's own constructor.
        // The resulting contracts have the same shape that Add and Edit take.
        var entities = await query.Select(s => new MapPredefinedLayerInputContract(s)).ToListAsync();
        return entities;
    }
}
