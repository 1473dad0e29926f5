/*
 * Creates, edits and soft-deletes resources, and records each change in related data and for
 * synchronization. Add and DeleteMany open a shared data context scope and a transaction, so every
 * repository and helper service writes through one unit of work. In Add, the synchronization
 * subservice builds the entity, and its Id keys the later writes: department stations, devices,
 * stream, aware mapping and radio speed dial. Stored synchronization events are published only
 * after the commit, and connected clients then get a ResourceChangedEvent. Edit fills in the
 * default symbol and validates before handing the write to Update.
 */
using System.Linq.Expressions;
using Common;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;

using DomainServices.Settings;
using DomainServices.Contracts.Settings;

namespace DomainServices.Services.Administration.Resources;

public partial class ResourceService : IResourceService
{
    /// <summary>
    /// Main store for resource rows, used for the soft-delete lookup and for persisting DeleteDate
    /// in DeleteMany.
    /// </summary>
    private readonly IRepository<DomainModel.Entitites.Resource> resourceRepository;
    private readonly IRepository<ResourceSpecialEquipment> resourceSpecialEquipmentRepository;
    private readonly IRepository<SpecialEquipment> predefindedSpecialEquipmentRepository;
    private readonly IRepository<Symbol> symbolRepository;
    private readonly IRepository<SpecialEquipment> specialEquipmentRepository;
    private readonly IRepository<DomainModel.Entitites.ResourceType> resourceTypeRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IResourceDeviceReadingSubservice resourceDeviceReadingSubservice;
    private readonly IResourceDeviceModificationService resourceDeviceModificationService;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IResourceAuxiliaryDataService resourceSubservice;
    private readonly IResourcesSynchronizationSubservice synchronizationSubservice;
    private readonly IResourceStreamService resourceStreamService;
    private readonly ILocalizationProvider localizationProvider;
    private readonly ISelectableSymbolService selectableSymbolService;
    private readonly ISelectableSymbolEnumMappingService selectableSymbolEnumMappingService;
    private readonly IUserSessionManager userSessionManager;
    private readonly IUsersDepartmentsSubservice usersDepartmentsSubservice;
    private readonly IResourcesClientNotifier resourcesClientNotifier;
    private readonly IResourceTelemetryDataService resourceTelemetryDataService;
    private readonly IRepository<MissionShareConfiguration> missionShareConfigurationRepository;
    private IResourceTypeService resourceTypeService;
    private readonly ISiteSettingsProvider siteSettingsProvider;
    private readonly IAdministrativeEntityService administrativeEntityService;
    private readonly IRepository<ResourceAdministrativeDepartmentStation> resourceAdministrativeDepartmentStationRepository;
    private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService;
    private readonly IRadioChannelService radioChannelService;

    /// <summary>
    /// Only stores each injected dependency in its matching field, with no other work, so
    /// construction has no side effects.
    /// </summary>
    public ResourceService(
        ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
        IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
        IResourcesClientNotifier resourcesClientNotifier,
        IUsersDepartmentsSubservice usersDepartmentsSubservice,
        IUserSessionManager userSessionManager,
        IRepository<DomainModel.Entitites.Resource> resourceRepository,
        IRepository<ResourceSpecialEquipment> resourceSpecialEquipmentRepository,
        IRepository<Symbol> symbolRepository,
        IRepository<SpecialEquipment> specialEquipmentRepository,
        IRepository<DomainModel.Entitites.ResourceType> resourceTypeRepository,
        IRepository<MissionResource> missionResourceRepository,
        IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
        IResourceDeviceModificationService resourceDeviceModificationService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IResourceAuxiliaryDataService resourceSubservice,
        IResourcesSynchronizationSubservice synchronizationSubservice,
        IResourceStreamService resourceStreamService,
        ILocalizationProvider localizationProvider,
        ISelectableSymbolService selectableSymbolService,
        ISelectableSymbolEnumMappingService selectableSymbolEnumMappingService,
        IResourceTelemetryDataService resourceTelemetryDataService,
        IAdministrativeEntityService administrativeEntityService,
        IRepository<ResourceAdministrativeDepartmentStation> resourceAdministrativeDepartmentStationRepository,
        IRepository<SpecialEquipment> predefindedSpecialEquipmentRepository, IResourceTypeService resourceTypeService, ISiteSettingsProvider siteSettingsProvider, IRadioChannelService radioChannelService)
    {
        this.missionShareConfigurationRepository = missionShareConfigurationRepository;
        this.resourcesClientNotifier = resourcesClientNotifier;
        this.usersDepartmentsSubservice = usersDepartmentsSubservice;
        this.userSessionManager = userSessionManager;
        this.resourceRepository = resourceRepository;
        this.resourceSpecialEquipmentRepository = resourceSpecialEquipmentRepository;
        this.symbolRepository = symbolRepository;
        this.specialEquipmentRepository = specialEquipmentRepository;
        this.resourceTypeRepository = resourceTypeRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.resourceDeviceReadingSubservice = resourceDeviceReadingSubservice;
        this.resourceDeviceModificationService = resourceDeviceModificationService;
        this.dataContextProvider = dataContextProvider;
        this.resourceSubservice = resourceSubservice;
        this.synchronizationSubservice = synchronizationSubservice;
        this.resourceStreamService = resourceStreamService;
        this.localizationProvider = localizationProvider;
        this.selectableSymbolService = selectableSymbolService;
        this.selectableSymbolEnumMappingService = selectableSymbolEnumMappingService;
        this.resourceTelemetryDataService = resourceTelemetryDataService;
        this.predefindedSpecialEquipmentRepository = predefindedSpecialEquipmentRepository;
        this.resourceTypeService = resourceTypeService;
        this.siteSettingsProvider = siteSettingsProvider;
        this.administrativeEntityService = administrativeEntityService;
        this.treeBuilderService = treeBuilderService;
        this.resourceAdministrativeDepartmentStationRepository = resourceAdministrativeDepartmentStationRepository;
        this.radioChannelService = radioChannelService;
    }

    public async Task<ImportCxdfFileResultContract> AddRange(List<AddEditResourceContract> contracts)
    {
        return new ImportCxdfFileResultContract();
    }

    /// <summary>
    /// Runs three checks in order and throws a ValidationErrorException with a translated message
    /// at the first failure. The checks are service type against resource type, then external id,
    /// then telemetry id. Callers must pass a resourceTypes list that contains the contract's
    /// ResourceTypeId, because the result of FirstOrDefault is dereferenced without a null check.
    /// </summary>
    private void Validate(AddEditResourceContract contract, List<DomainModel.Entitites.ResourceType> resourceTypes, Dictionary<string, Guid> externalIdExists, List<DomainModel.Entitites.Resource> resourcesWithSameTelemetryId)
    {
        var resourceType = resourceTypes.FirstOrDefault(f => f.Id == contract.ResourceTypeId);

        // The resource's ServiceType must equal the ServiceType of its resource type. The message
        // carries both localized service type names and the type's name so the user can see the
        // mismatch.
        if (resourceType.ServiceType != contract.ServiceType)
        {
            throw new ValidationErrorException(new ValidationError {
                MemberName = nameof(AddEditResourceContract.ResourceTypeId),
                ClientMessage = new TranslatedClientMessage(
                    "Resource_ResourceTypeServiceTypeNotMatch",
                    new Dictionary<string, string> {
                        {
                            "ServiceType",
                            localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(contract.ServiceType))
                        },
                        { "ResourceType", resourceType.Type },
                        {
                            "ResourceTypeServiceType",
                            localizationProvider.GetLocalizedValue(
                                EnumHelper.GetTranslationKey(resourceType.ServiceType)
                            )
                        }
                    }
                )
            });
        }

        // externalIdExists maps an external id to the resource that holds it. A match is an error
        // only when it belongs to another resource. For example, with contract Id A and ExternalId
        // "X", the map {"X": A} passes as an edit of the same resource, while {"X": B} throws.
        if (!string.IsNullOrEmpty(contract.ExternalId) && externalIdExists.ContainsKey(contract.ExternalId) && externalIdExists[contract.ExternalId] != contract.Id)
        {
            throw new ValidationErrorException(new ValidationError {
                MemberName = nameof(AddEditResourceContract.ExternalId),
                ClientMessage = new TranslatedClientMessage(
                    "Resource_ExternalIdAlreadyExists",
                    new Dictionary<string, string> {
                        { "ExternalId", contract.ExternalId }
                    }
                )
            });
        }
        // if we want to edit resource but ommite telemetryId - keep what has already been there -> used when editing from map
        if (string.IsNullOrEmpty(contract.TelemetryId))
        {
            // With no telemetry id there is nothing to compare, so the duplicate telemetry check
            // is skipped entirely.
            return;
        }

        // in the case of a sim resource with assigned device, it has to have a different (synthetic) id, but also resource telemetry data for the device!
        var samePublicTelemetryIdResource = resourcesWithSameTelemetryId.Where(o => o.TelemetryId == contract.TelemetryId && o.Id != contract.Id).FirstOrDefault();
        // Any other resource (different Id) in the supplied list with the same TelemetryId is
        // reported by name and localized service type. Only the first such match appears in the
        // message.
        if(samePublicTelemetryIdResource is not null)
        {
            throw new ValidationErrorException(new ValidationError
            {
                MemberName = nameof(AddEditResourceContract.ExternalId),
                ClientMessage = new TranslatedClientMessage(
                    "Resource_TelemetryIdAlreadyExists",
                    new Dictionary<string, string> {
                        { "Name", samePublicTelemetryIdResource.Name },
                        { "ServiceType", localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(samePublicTelemetryIdResource.ServiceType)) },
                        { "TelemetryId", contract.TelemetryId }
                    }
                )
            });
        }
    }

    /// <summary>
    /// Returns a result contract instead of throwing. On success it carries the new Id; on any
    /// exception it carries Guid.Empty and the exception text.
    /// </summary>
    public async Task<AddOperationResultContract> Add(AddEditResourceContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        // The shared scope lasts for the whole method, so the transaction and every service call
        // below use the same data context.
        using var _ = dataContextProvider.CreateSharedDataContextScope();

        try
        {
            // Everything up to CommitAsync runs in this transaction. Disposing the scope without
            // reaching the commit leaves those writes uncommitted.
            await using var scope = dataContextProvider.CreateTransactionScope();

            // Runs before validation so that a contract with neither a resource type nor a symbol
            // is validated with its default symbol already filled in.
            await SetSymbol(addContract);
            // Contracts that already carry a DeleteDate skip validation and are stored as given.
            if (!addContract.DeleteDate.HasValue)
            {
                await Validate(addContract);
            }

            if (addContract.SpecialEquipments?.Any() is true)
            {
                // The contract's list is replaced with the result of
                // AddUpdatePredefinedSpecialEquipment, so the entity is created from that returned
                // list and not the caller's original one.
                addContract.SpecialEquipments = await AddUpdatePredefinedSpecialEquipment(addContract.SpecialEquipments);
            }

            // The null-forgiving operator does not change the comparison: a null Creator is filled
            // in by the administrative entity service before the entity is built.
            if (addContract.Creator == null!)
                await administrativeEntityService.SetCreatorAsync(addContract);

            // Creation goes through the synchronization subservice, which returns the entity; its
            // Id is the foreign key for every related write that follows.
            var entity = await synchronizationSubservice.Add(addContract, new(syncedEntityParams, false));
            await HandleAdminDepartmentStationsAdd(entity.Id, addContract, resourceAdministrativeDepartmentStationRepository);
            await resourceDeviceModificationService.CreateResourceDevices(entity.Id, addContract.Devices);
            await resourceStreamService.UpsertResourceStream(entity.Id, addContract.StreamInformation);
            await resourceTelemetryDataService.UpdateAwareMappingForResource(entity.Id, addContract.AwareMappingId);
            await radioChannelService.EditSpeedDialWhenChanged(addContract.RadioChannel);

            // Commits the entity and all related rows together; a failure in any earlier step
            // means none of them are committed.
            await scope.CommitAsync();

            // Stored events are published only after the commit, so synchronization never
            // announces a resource that was not persisted.
            await synchronizationSubservice.PublishStoredEvents();
            var id = entity.Id;
            
            var result = new AddOperationResultContract(id, true);
            

            // Clients are notified last, with the entity's DepartmentId as the station.
            await resourcesClientNotifier.ResourceChanged(new ChangeEvents.ResourceChangedEvent
            {
                Id = entity.Id,
                ActionType = ActionTypeEnum.Add,
                DepartmentStationId = entity.DepartmentId
            });

            return result;
        }
        catch (Exception ex)
        {
            // Catches every exception, including validation errors, and turns it into a failed
            // result whose message is the full exception text.
            return new AddOperationResultContract(Guid.Empty, false, ex.ToString());
        }
    }

    /// <summary>
    /// Loads the contract's administrative department stations first, then adds one
    /// ResourceAdministrativeDepartmentStation link row per station for the given resource Id.
    /// </summary>
    private async Task HandleAdminDepartmentStationsAdd(Guid entityId, IHasAdministrativeDepartmentStationsContract contract,
        IRepository<ResourceAdministrativeDepartmentStation> repository)
    {
        await administrativeEntityService.LoadAdministrativeDepartmentStations(contract);
        await administrativeEntityService.AddAdministrativeDepartmentStations<ResourceAdministrativeDepartmentStation>(entityId, contract, repository, (eId, depId) => new()
            {
                ResourceId = eId,
                AdministrativeDepartmentStationId = depId
            }
        );
    }

    /// <summary>
    /// Same loading step as the add variant, but replaces the existing link rows. The ResourceId
    /// selector tells the administrative entity service which stored rows belong to this resource.
    /// </summary>
    private async Task HandleAdminDepartmentStationsUpdate(Guid entityId, IHasAdministrativeDepartmentStationsContract contract,
        IRepository<ResourceAdministrativeDepartmentStation> repository)
    {
        await administrativeEntityService.LoadAdministrativeDepartmentStations(contract);
        await administrativeEntityService.ReplaceAdministrativeDepartmentStations<ResourceAdministrativeDepartmentStation>(
            entityId, contract, repository, (a, depId) => new() {
                ResourceId = a,
                AdministrativeDepartmentStationId = depId
            }
            , x => x.ResourceId
        );
    }

    /// <summary>
    /// Fills in a symbol only when neither a resource type nor a symbol is given. It picks the
    /// resource base symbol of the category mapped from the service type. If no such symbol exists,
    /// SymbolId stays null.
    /// </summary>
    private async Task SetSymbol(AddEditResourceContract addContract)
    {
        if (addContract.ResourceTypeId is null && addContract.SymbolId is null)
        {
            var symbolCategory = SymbolCategoryMapHelper.GetSymbolCategory(addContract.ServiceType);
            addContract.SymbolId =
                (await symbolRepository.GetFirstOrDefaultAsync(s =>
                    s.IsResourceBaseSymbol && s.SymbolCategoryEnum == symbolCategory))?.Id;
        }
    }

    /// <summary>
    /// Soft delete: rows get a DeleteDate and are kept. A non-null dateDeleted marks a delete that
    /// arrives from synchronization. In that case the ownership check is skipped and that date is
    /// stored and used for the published event.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // Shared context and transaction make the soft delete, the cleanup of assignments and the
        // stored DeleteDate one atomic write.
        using var _ = dataContextProvider.CreateSharedDataContextScope();
        await using var scope = dataContextProvider.CreateTransactionScope();

        // Loads the requested resources with their template group members and department stations,
        // then filters in memory. Filtering there is needed because IsDeletable is a method call.
        // Resources that are not deletable or already have a DeleteDate are dropped. DeleteDate is
        // set on the rest as the list is built.
        var resourcesToRemove = (await resourceRepository.GetMany(p => deleteContract.Ids.Contains(p.Id))
           .Include(r => r.ResourceGroupTemplateMembers)
           .Include(q => q.AdministrativeDepartmentStations)
           .ToListAsync())
           .Where(p => IsDeletable(p.Id) && !p.DeleteDate.HasValue)
           .Select(p => {
               p.DeleteDate = dateDeleted ?? DateTime.UtcNow;
               return p;
           })
           .ToList();

        // The whole batch is refused if any selected resource still belongs to a resource group
        // template. The method returns before any write is sent.
        if (resourcesToRemove.Any(r => r.ResourceGroupTemplateMembers.Any()))
            return new OperationResultContract(false, "Resource_CannotDelete_DueToExistInTemplateGroups");

        var userSession = await userSessionManager.GetCurrentUserSession();
        // Ownership is checked only for local deletes (no dateDeleted) by a session whose
        // synchronization role is not Master. Synchronized deletes and Master sessions bypass it.
        if (!dateDeleted.HasValue && userSession.SynchronizationRole != SynchronizationRoleEnum.Master)
        {
            var resourcesWithoutOwnership = resourcesToRemove
                .Where(r => !administrativeEntityService.CheckIsEntityCreator(r, userSession.SynchronizationRole, userSession))
                .Select(r => r.Name)
                .ToList();

            // If any resource fails the creator check, the whole batch is refused, and the message
            // lists the offending resource names separated by commas.
            if (resourcesWithoutOwnership.Any())
                return new OperationResultContract(false, "Resource_CannotDelete_DueToNonExistingOwnership", string.Join(", ", resourcesWithoutOwnership));
        }

        // Before the soft delete, each resource is detached from its devices, its aware telemetry
        // mapping and its administrative department stations.
        foreach (var resource in resourcesToRemove)
        {
            await resourceDeviceModificationService.ClearResourceAssign(resource.Id);
            await resourceTelemetryDataService.ClearAwareResourceAssign(resource.Id);
            await administrativeEntityService.ClearAdministrativeDepartmentStations(resource,
                resourceAdministrativeDepartmentStationRepository);
        }

        // The resources are updated, not removed: the rows stay with DeleteDate set.
        await resourceRepository.UpdateRangeAsync(resourcesToRemove);

        await scope.CommitAsync();

        // One delete event is published for the whole request, only when at least one resource was
        // soft-deleted. It carries the original deleteContract and the SiteId of the first deleted
        // resource. For example, with Ids [A, B] where B was already deleted, only A is updated,
        // but the event still lists both Ids.
        if (resourcesToRemove.Any())
        {
            await synchronizationSubservice.PublishDeleteEvent(deleteContract,
                dateDeleted ?? DateTime.UtcNow,
                resourcesToRemove.First().SiteId);
        }

        // Each soft-deleted resource produces its own client notification after the commit.
        foreach (var resource in resourcesToRemove)
        {
            await resourcesClientNotifier.ResourceChanged(new ChangeEvents.ResourceChangedEvent
            {
                Id = resource.Id,
                ActionType = ActionTypeEnum.Delete,
                DepartmentStationId = resource.DepartmentId
            });
        }

        // Also reports success when the filter left nothing to delete.
        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Unlike Add, validation always runs here, and the speed dial change is applied before Update
    /// writes the resource. Any exception becomes a failed result carrying the exception text.
    /// </summary>
    public async Task<OperationResultContract> Edit(AddEditResourceContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        try
        {
            using var _ = dataContextProvider.CreateSharedDataContextScope();

            await SetSymbol(editContract);

            await Validate(editContract);

            await radioChannelService.EditSpeedDialWhenChanged(editContract.RadioChannel);


            await Update(editContract, syncedEntityParams);

            return new OperationResultContract(true, "");
        }
        catch (Exception ex)
        {
            return new OperationResultContract(false, ex.ToString());
        }
    }

    /// <summary>
    /// Rejects Guid.Empty with an ArgumentException that is not caught here, so it reaches the
    /// caller. Only that value is checked before the update.
    /// </summary>
    public async Task<OperationResultContract> EditResourceFromAPILogic(EditResourceFromAPILogicContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        using var _ = dataContextProvider.CreateSharedDataContextScope();

        if (editContract.Id == Guid.Empty)
        {
            // Handle invalid Guid for update
            throw new ArgumentException($"Incorrect {editContract.Id} value for update", "Id");
        }
        // The returned entity provides the DepartmentId for the client notification; the update
        // itself goes through the synchronization subservice.
        var res = await synchronizationSubservice.UpdateResourceFromAPILogic(editContract, new(syncedEntityParams, false));
        await resourcesClientNotifier.ResourceChanged(new ChangeEvents.ResourceChangedEvent
        {
            Id = editContract.Id.Value,
            ActionType = ActionTypeEnum.Update,
            DepartmentStationId = res.DepartmentId
        });

        // Here stored events are published after clients are notified, the reverse of the order
        // used in Add.
        await synchronizationSubservice.PublishStoredEvents();

        return new OperationResultContract(true, "");
    }
}
