/*
 * Manages resource group templates: named groups with a service type, member resources, at most
 * one group leader, linked monitoring devices and administrative department stations. Add,
 * AddRange and Edit open a shared data context and a transaction, let the synchronization
 * subservice create or update the template, then write members, devices and department links,
 * commit, and publish the stored events only after the commit. Add and Edit then notify clients.
 * DeleteMany checks creator ownership for non-master sessions before removing anything. The read
 * methods build list, form, edit-form and export contracts, and fill in default symbols and summed
 * nominal counts in memory once the queries have run.
 */
using ChangeEvents;
using Common;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Resources;

public class ResourceGroupTemplateService : IResourceGroupTemplateService,
    ISynchronizedAdministrativeEntityService<AddEditResourceGroupFormInputContract, AddEditResourceGroupFormInputContract, ListIdsContract>,
    IAddableEntityService<AddEditResourceGroupFormInputContract>,
    IEditableEntityService<AddEditResourceGroupFormInputContract>,
    IUniqueEntityService
{
    #region Private Fields

    /// <summary>
    /// Repository for the template entities; Any, DeleteMany, the read queries, GetIdByNameAsync,
    /// IsNameAndServiceTypeAlreadyUsed and HandleUpdateMembers (which saves the template through
    /// UpdateAsync) all use it.
    /// </summary>
    private readonly IRepository<ResourceGroupTemplate> resourceGroupRepository;
    private readonly IRepository<ResourceGroupTemplateMember> resourceGroupTemplateMemberRepository;
    private readonly IRepository<ResourceGroupTemplateDevice> resourceGroupTemplateDeviceRepository;
    private readonly IResourceAuxiliaryDataService resourceAuxiliaryDataService;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IResourceDeviceModificationService resourceDeviceModificationService;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IResourceGroupTemplateSynchronizationSubservice synchronizationSubservice;
    private readonly ISelectableSymbolService selectableSymbolService;
    private readonly ISelectableSymbolEnumMappingService selectableSymbolEnumMappingService;
    private readonly IAdministrativeEntityService administrativeEntityService;
    private readonly IResourcesClientNotifier resourcesClientNotifier;
    private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService;
    /// <summary>
    /// Add and Edit pass this department-station link repository to the add and replace helpers.
    /// </summary>
    private readonly IRepository<ResourceGroupTemplateAdministrativeDepartmentStation> resourceGroupTemplateAdministrativeDepartmentstationRepository;
    private readonly IUserSessionManager userSessionManager;
    /// <summary>
    /// Same repository type as the field above; DeleteMany passes this one when it clears a deleted
    /// template's department-station links.
    /// </summary>
    private readonly IRepository<ResourceGroupTemplateAdministrativeDepartmentStation> resourceGroupTemplateAdministrativeDepartmentStationRepository;
    private readonly IRadioChannelService radioChannelService;

    public ResourceGroupTemplateService(
        IRepository<ResourceGroupTemplate> resourceGroupRepository,
        ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
        IRepository<ResourceGroupTemplateMember> resourceGroupTemplateMemberRepository,
        IRepository<ResourceGroupTemplateDevice> resourceGroupTemplateDeviceRepository,
        IResourceAuxiliaryDataService resourceAuxiliaryDataService,
        IResourcesClientNotifier resourcesClientNotifier,
        IRepository<Resource> resourceRepository,
        IRepository<MissionResource> missionResourceRepository,
        IUserSessionManager userSessionManager,
        IResourceDeviceModificationService resourceDeviceModificationService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IResourceGroupTemplateSynchronizationSubservice synchronizationSubservice,
        ISelectableSymbolService selectableSymbolService,
        IAdministrativeEntityService administrativeEntityService,
        IRepository<ResourceGroupTemplateAdministrativeDepartmentStation> resourceGroupTemplateAdministrativeDepartmentStationRepository,
        IRepository<ResourceGroupTemplateAdministrativeDepartmentStation> resourceGroupTemplateAdministrativeDepartmentstationRepository,
        ISelectableSymbolEnumMappingService selectableSymbolEnumMappingService,
        IRadioChannelService radioChannelService)
    {
        // Each dependency is stored exactly as injected; nothing here checks it or calls it.
        this.resourceGroupRepository = resourceGroupRepository;
        this.resourceGroupTemplateMemberRepository = resourceGroupTemplateMemberRepository;
        this.resourceGroupTemplateDeviceRepository = resourceGroupTemplateDeviceRepository;
        this.resourceAuxiliaryDataService = resourceAuxiliaryDataService;
        this.resourceRepository = resourceRepository;
        this.dataContextProvider = dataContextProvider;
        this.resourceDeviceModificationService = resourceDeviceModificationService;
        this.synchronizationSubservice = synchronizationSubservice;
        this.selectableSymbolService = selectableSymbolService;
        this.administrativeEntityService = administrativeEntityService;
        this.selectableSymbolEnumMappingService = selectableSymbolEnumMappingService;
        this.missionResourceRepository = missionResourceRepository;
        this.resourcesClientNotifier = resourcesClientNotifier;
        this.treeBuilderService = treeBuilderService;
        this.userSessionManager = userSessionManager;
        this.resourceGroupTemplateAdministrativeDepartmentStationRepository = resourceGroupTemplateAdministrativeDepartmentStationRepository;
        this.resourceGroupTemplateAdministrativeDepartmentstationRepository = resourceGroupTemplateAdministrativeDepartmentstationRepository;
        this.radioChannelService = radioChannelService;
    }

    #endregion

    /// <summary>
    /// Bulk-creates templates through the synchronization subservice and then attaches members and
    /// devices to each returned entity before one commit. Unlike Add, it sets no creator and no
    /// department stations, and it sends no client notification.
    /// </summary>
    public async Task AddRange(List<AddEditResourceGroupFormInputContract> addContracts)
    {
        // The shared scope comes before the transaction so that the subservice and the device
        // upserts work on one data context that the transaction covers.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await using var scope = dataContextProvider.CreateTransactionScope();

            // The creation params carry no synchronized-entity info (null) and false, the same
            // flag Add and Edit pass.
            foreach (var entity in await synchronizationSubservice.AddRange(addContracts, new SynchronizationCreationParams(null, false)))
            {
                // Each returned entity is matched back to its input by Name plus ServiceType, the
                // pair that IsNameAndServiceTypeAlreadyUsed treats as unique. First throws if no
                // input matches, and if two inputs share the pair, the first one's members and
                // devices are used for both.
                var addContract = addContracts.First(s => s.Name == entity.Name && s.ServiceType == entity.ServiceType);

                // create ResourceGroupMember
                entity.ResourceGroupTemplateMembers = CreateResourceGroupTemplateMemberEntities(addContract.Members, addContract.GroupLeaderId);

                // create ResourceGroupDevices

                if (addContract.Devices.Any())
                {
                    // Devices are created only when the input lists some, so a template without
                    // devices keeps whatever collection the subservice gave it. Each device is
                    // upserted as a resource device first (see GetResourceGroupDevice).
                    entity.ResourceGroupTemplateDevices = await CreateResourceGroupTemplateDeviceEntities(addContract.Devices);
                }
            }

            // Events are published after the commit, so subscribers never see an add that was
            // later rolled back by an exception before this point.
            await scope.CommitAsync();
            await synchronizationSubservice.PublishStoredEvents();
        }
    }

    /// <summary>
    /// Creates one template with its department stations, members, devices and radio-channel speed
    /// dial in a single transaction, then publishes synchronization events and tells clients about
    /// the new group. The id it returns is the one the synchronization subservice assigned.
    /// </summary>
    public async Task<AddOperationResultContract> Add(AddEditResourceGroupFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await using var scope = dataContextProvider.CreateTransactionScope();
            // The creator is filled in only when the caller has not already supplied one, so a
            // creator carried in from synchronized input is kept.
            if (addContract.Creator == null) await administrativeEntityService.SetCreatorAsync(addContract);
            // The subservice creates the template row; the entity it returns gives the Id that the
            // link rows below need.
            var entity = await synchronizationSubservice.Add(addContract, new (syncedEntityParams, false));
            // Loads the contract's administrative department stations, then adds one link row per
            // station, pairing them with the new template Id through the factory lambda.
            await HandleAdminDepartmentStationsAdd(entity.Id, addContract, resourceGroupTemplateAdministrativeDepartmentstationRepository);

            // create ResourceGroupMember
            entity.ResourceGroupTemplateMembers = CreateResourceGroupTemplateMemberEntities(addContract.Members, addContract.GroupLeaderId);
            // Member rows are added explicitly here, whereas AddRange only assigns them to the
            // entity's collection.
            await resourceGroupTemplateMemberRepository.AddRangeAsync(entity.ResourceGroupTemplateMembers);

            // create ResourceGroupDevices
            entity.ResourceGroupTemplateDevices = await CreateResourceGroupTemplateDeviceEntities(addContract.Devices);
            // Every device in the contract is first upserted as a resource device, so this can
            // create or change resource devices as a side effect before the link rows are added.
            await resourceGroupTemplateDeviceRepository.AddRangeAsync(entity.ResourceGroupTemplateDevices); 

            // Runs inside the transaction, so any speed-dial change commits or fails together with
            // the template.
            await radioChannelService.EditSpeedDialWhenChanged(addContract.RadioChannel);

            await scope.CommitAsync();
            await synchronizationSubservice.PublishStoredEvents();

            // The result is built only after the commit and event publishing have succeeded; an
            // exception before this point means no result and no client notification.
            var result = new AddOperationResultContract(entity.Id, true, "");

            // Clients learn of the change after the commit, keyed by the template id and its
            // department station.
            await resourcesClientNotifier.ResourceGroupChanged(new ResourceChangedEvent()
            {
                Id = entity.Id,
                ActionType = ActionTypeEnum.Add,
                DepartmentStationId = entity.DepartmentId
            });

            return result;
        }
    }

    /// <summary>
    /// Updates the template through the synchronization subservice, then replaces department
    /// stations, reconciles members and devices against what is stored, and updates the speed dial.
    /// All of this commits in one transaction, followed by event publishing and an Update
    /// notification.
    /// </summary>
    public async Task<OperationResultContract> Edit(AddEditResourceGroupFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await using var scope = dataContextProvider.CreateTransactionScope();
            // As in Add, a creator is set only when the contract has none.
            if (editContract.Creator == null) await administrativeEntityService.SetCreatorAsync(editContract);
            var entity = await synchronizationSubservice.Update(editContract, new (syncedEntityParams, false));            
            // Replace, not add: links for stations no longer in the contract are expected to go,
            // and the key selector tells the shared service which template the existing links
            // belong to.
            await HandleUpdateAdminDepartmentStations(entity.Id, editContract, resourceGroupTemplateAdministrativeDepartmentstationRepository);
            // Members come before devices, but the two steps do not depend on each other; both
            // only read editContract.Id and the entity.
            await HandleUpdateMembers(editContract, entity);
            await HandleUpdateDevices(editContract, entity);

            await radioChannelService.EditSpeedDialWhenChanged(editContract.RadioChannel);

            await scope.CommitAsync();
            await synchronizationSubservice.PublishStoredEvents();

            await resourcesClientNotifier.ResourceGroupChanged(new ResourceChangedEvent()
            {
                Id = entity.Id,
                ActionType = ActionTypeEnum.Update,
                DepartmentStationId = entity.DepartmentId
            });

            return new OperationResultContract(true, "");
        }
    }


    /// <summary>
    /// Loads the stations named by the contract, then hands the replace to the administrative
    /// entity service. The factory lambda builds a link row from a template id and a station id,
    /// and the selector reads a link's template id.
    /// </summary>
    private async Task HandleUpdateAdminDepartmentStations(Guid entityId, IHasAdministrativeDepartmentStationsContract contract, IRepository<ResourceGroupTemplateAdministrativeDepartmentStation> repository)
    {
        await administrativeEntityService.LoadAdministrativeDepartmentStations(contract);
        await administrativeEntityService.ReplaceAdministrativeDepartmentStations(entityId,
            contract,
            repository,
            (a, depId) => new ResourceGroupTemplateAdministrativeDepartmentStation
            {
                ResourceGroupTemplateId = a,
                AdministrativeDepartmentStationId = depId
            },
            x => x.ResourceGroupTemplateId);
    }

    /// <summary>
    /// Insert-only counterpart of HandleUpdateAdminDepartmentStations, used for new templates that
    /// have no links yet.
    /// </summary>
    private async Task HandleAdminDepartmentStationsAdd(Guid entityId, IHasAdministrativeDepartmentStationsContract contract, IRepository<ResourceGroupTemplateAdministrativeDepartmentStation> repository)
    {
        await administrativeEntityService.LoadAdministrativeDepartmentStations(contract);
        await administrativeEntityService.AddAdministrativeDepartmentStations(entityId,
            contract,
            repository,
            (eId, depId) => new ResourceGroupTemplateAdministrativeDepartmentStation
            {
                ResourceGroupTemplateId = eId,
                AdministrativeDepartmentStationId = depId
            });
    }

    /// <summary>
    /// Synchronous existence check by id against the template repository.
    /// </summary>
    public bool Any(Guid id)
    {

        return resourceGroupRepository.Any(x => x.Id == id);
    }

    /// <summary>
    /// Deletes the listed templates with their members, devices and department-station links, and
    /// detaches mission resources that point at them. Missing ids are simply not found, so an
    /// all-unknown list still returns success, publishes nothing and notifies no one.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // No shared data context scope is opened here, unlike Add and Edit.
        await using var scope = dataContextProvider.CreateTransactionScope();
            var userSession = await userSessionManager.GetCurrentUserSession();
            // Members and devices are loaded with the templates because their rows are deleted by
            // hand before the templates.
            var members = await resourceGroupRepository.GetMany(a => deleteContract.Ids.Contains(a.Id)).Include(m => m.ResourceGroupTemplateDevices).Include(m => m.ResourceGroupTemplateMembers).ToListAsync();

            // The ownership check runs only when no deletion date was passed and the session is
            // not Master; passing dateDeleted skips it.
            if (dateDeleted == null && userSession.SynchronizationRole != SynchronizationRoleEnum.Master)
            {
                // Collects the names of templates the current session did not create, according to
                // the administrative entity service.
                var resourcesWithoutOwnership = members.Where(r => !administrativeEntityService.CheckIsEntityCreator(r, userSession.SynchronizationRole, userSession))
                    .Select(r => r.Name).ToList();

                if (resourcesWithoutOwnership.Any())
                {
                    // Returns before any delete, leaving the transaction uncommitted, so one
                    // template not owned by the session blocks the whole batch; the names are
                    // joined as "A, B".
                    return new OperationResultContract(false, "Resource_CannotDelete_DueToNonExistingOwnership", string.Join(", ", resourcesWithoutOwnership));
                }
            }

            // Child rows are removed before their templates.
            await resourceGroupTemplateMemberRepository.DeleteRangeAsync(members.SelectMany(x => x.ResourceGroupTemplateMembers));
            await resourceGroupTemplateDeviceRepository.DeleteRangeAsync(members.SelectMany(x => x.ResourceGroupTemplateDevices));

            // Mission resources that reference a deleted template keep their own rows; only the
            // template reference is nulled and saved.
            var missionResources = await missionResourceRepository.GetMany(x => deleteContract.Ids.Contains((Guid)x.ResourceGroupTemplateId)).ToListAsync();
            foreach (var missionResource in missionResources)
            {
                missionResource.ResourceGroupTemplateId = null;
            }
            await missionResourceRepository.UpdateRangeAsync(missionResources);

            // The templates are removed only after their children and mission references have been
            // dealt with.
            await resourceGroupRepository.DeleteRangeAsync(members);

            foreach (var member in members)
            {
                // Department-station links are cleared one template at a time through the
                // administrative entity service.
                await administrativeEntityService.ClearAdministrativeDepartmentStations(member, resourceGroupTemplateAdministrativeDepartmentStationRepository);
            }

            await scope.CommitAsync();
            if (members.Any())
            {
                // The delete event carries every requested id, dateDeleted or else the current UTC
                // time, and the SiteId of the first template found, so the batch is assumed to
                // share a site.
                await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, members.First().SiteId);
                // The notification has no Id or department station, only the action type Update,
                // so clients cannot tell which groups went.
                await resourcesClientNotifier.ResourceGroupChanged(new ResourceChangedEvent()
                {
                    ActionType = ActionTypeEnum.Update,
                });
            }
            return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Builds the list view: templates filtered by administrative department, ordered by service
    /// type then name, with a default symbol where none is set and nominal counts summed over
    /// member resources.
    /// </summary>
    public async Task<List<GetResourceGroupContract>> GetAll()
    {
        var query = resourceGroupRepository.GetAll(nameof(ResourceGroupTemplate.ResourceType));
        // The department filter is applied before anything else, so member rows and groups outside
        // the user's departments are never loaded.
        query = await administrativeEntityService.ApplyAdministrativeDepartmentFilterAsync<ResourceGroupTemplate, ResourceGroupTemplateAdministrativeDepartmentStation>(query);
        // Group ids are fetched first so the member query can fetch only the nominal counts of
        // members in visible groups, in one round trip.
        var filteredGroupIds = await query.Select(g => g.Id).ToListAsync();
        var groupMemberQuery = resourceGroupTemplateMemberRepository.GetAll().Where(s => filteredGroupIds.Contains(s.ResourceGroupTemplateId))
            .Select(s => new
            {
                s.ResourceGroupTemplateId,
                s.Resource.NominalScbaCount,
                s.Resource.NominalGroupLeaderCount,
                s.Resource.NominalStaffCount,
                s.Resource.NominalResourceLeaderCount
            });
        var members = await groupMemberQuery.ToListAsync();

        var groupsQuery = query.OrderBy(x => x.ServiceType).ThenBy(x => x.Name)
            .Select(rg => new GetResourceGroupContract
            {
                Id = rg.Id,
                Name = rg.Name,
                RadioCall = rg.RadioCall,
                DepartamentStationId = rg.DepartmentId,
                DepartmentStationName = rg.Department.Name,
                Symbol = rg.Symbol == null ? null : new SymbolContract
                {
                    Id = rg.Symbol.Id,
                    Category = rg.Symbol.SymbolCategoryEnum,
                    Image = rg.Symbol.Image
                },
                MonitoringIds = rg.ResourceGroupTemplateDevices.Select(x => x.ResourceDevice.MonitoringId),
                ResourceType = rg.ResourceType.Type,
                ResourceTypeId = rg.ResourceTypeId,
                ServiceType = new ServiceTypeContract(rg.ServiceType),
                Station = rg.Station
            });

        var groups = await groupsQuery.ToListAsync();

        // Groups without their own symbol but with a service type get the default symbol for that
        // service type; the symbol dictionary is loaded only if at least one such group exists.
        var toUpdate = groups.Where(gr => gr.Symbol == null && gr.ServiceType != null).ToList();
        if (toUpdate.Any())
        {
            var symbolsDict = await selectableSymbolService.GetDefaultResourceSymbolsDict(includeImage: true);
            foreach (var group in toUpdate.Where(gr => gr.Symbol == null && gr.ServiceType != null))
            {
                // A service type with no default, or a default without an Id, leaves Symbol null.
                var defaultSymbol = symbolsDict.GetValueOrDefault(group.ServiceType!.Value);
                if (defaultSymbol?.Id != null)
                {
                    group.Symbol = new SymbolContract
                    {
                        Id = defaultSymbol.Id.Value,
                        Category = selectableSymbolEnumMappingService.ResourceServices_To_SymbolCategory
                            .GetValueOrDefault(group.ServiceType.Value).FirstOrDefault(),
                        Image = defaultSymbol.Image
                    };
                }
            }
        }

        // Totals are summed in memory per group. For example, members with NominalStaffCount 3 and
        // 4 give the group 7, and a group with no members gets 0 because Sum over nothing is 0.
        foreach (var group in groups)
        {
            group.NominalScbaCount = members.Where(m => m.ResourceGroupTemplateId == group.Id).Sum(m => m.NominalScbaCount);
            group.NominalGroupLeaderCount = members.Where(m => m.ResourceGroupTemplateId == group.Id).Sum(m => m.NominalGroupLeaderCount);
            group.NominalStaffCount = members.Where(m => m.ResourceGroupTemplateId == group.Id).Sum(m => m.NominalStaffCount);
            group.NominalResourceLeaderCount = members.Where(m => m.ResourceGroupTemplateId == group.Id).Sum(m => m.NominalResourceLeaderCount);
        }

        return groups;
    }

    /// <summary>
    /// Matches on name alone and returns the first hit's Id, or null if none. Names can repeat
    /// across service types, so the id may belong to any of the same-named templates.
    /// </summary>
    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        return (await resourceGroupRepository.GetFirstOrDefaultAsync(u => u.Name == name))?.Id;
    }

    /// <summary>
    /// Gathers the lookup data for the add form; GetEditForm reuses it with an entity so that the
    /// department list is built for that template's department.
    /// </summary>
    public async Task<GetResourceGroupFormContract> GetForm(ResourceGroupTemplate entity = null)
    {
        var form = new GetResourceGroupFormContract();
        form.CommunicationDevices = await resourceAuxiliaryDataService.GetCommunicationDevices();
        form.ServiceTypes = EnumHelper.GetVisibleEnumContractList<ResourceServicesEnum>();
        form.ResourceTypes = await resourceAuxiliaryDataService.GetResourcesTypes();
        var radioChannels = radioChannelService.GetAllCompact();
        form.Stations = await resourceAuxiliaryDataService.GetStations();

        // One department query feeds both the flat department list and the administrative
        // department tree below.
        var departments = await resourceAuxiliaryDataService.GetDepartmentStations(entity?.DepartmentId);

        form.DepartmentStations = form.DepartmentStations = departments.Select(d => new AbbreviatedNamedItemContract(d)).ToList();
        // Only resources that are usable as members are offered; see GetAvailableResources.
        form.Resources = await GetAvailableResources();

        form.AdministrativeDepartmentStations = treeBuilderService.Build(departments);

        form.RadioChannels = radioChannels;

        return form;
    }

    /// <summary>
    /// Builds the edit form: the shared lookup data plus the template's own contract with members,
    /// devices, edit permission, creation details and the resolved radio channel. SingleAsync
    /// throws when the id does not exist.
    /// </summary>
    public async Task<GetResourceGroupFormContract> GetEditForm(Guid id)
    {
        var userSession = await userSessionManager.GetCurrentUserSession();
        // The tracked entity is loaded separately from the projection below because GetForm, the
        // permission check and the creator details need the entity itself.
        var entity = await resourceGroupRepository.GetMany(r => r.Id == id).Include(r => r.AdministrativeDepartmentStations).SingleAsync();
        var form = await GetForm(entity);

        // Each member carries its resource's nominal counts, radio call, channel and devices, so
        // the form shows member data without a second lookup.
        var group = await resourceGroupRepository.GetMany(r => r.Id == id).Include(r => r.AdministrativeDepartmentStations).Select(r => new ResourceGroupFormContract(r, r.ResourceGroupTemplateMembers.Select(x => new ResourceGroupTemplateMemberContract()
        {
            IsGroupLeadingResource = x.IsGroupLeadingResource,
            ResourceId = x.ResourceId,
            NominalGroupLeaderCount = x.Resource.NominalGroupLeaderCount,
            NominalResourceLeaderCount = x.Resource.NominalResourceLeaderCount,
            NominalStaffCount = x.Resource.NominalStaffCount,
            NominalScbaCount = x.Resource.NominalScbaCount,
            RadioCall = x.Resource.RadioCall,
            RadioChannelId = x.Resource.RadioChannelId,
            Devices = x.Resource.ResourceDevices.Select(d => new ResourceDeviceContract(d.Id, d.MonitoringId, d.OPTA, d.ResourceId)).ToList(),
        }), r.ResourceGroupTemplateDevices.Select(x => new ResourceDeviceContract(x.Id, x.ResourceDevice.MonitoringId, x.ResourceDevice.OPTA, x.ResourceDevice.ResourceId)))).SingleAsync();

        // The permission depends on the session's synchronization role and the template's
        // department.
        group.EditPermission = await administrativeEntityService.GetEditPermissionAsync<ResourceGroupTemplate, ResourceGroupTemplateAdministrativeDepartmentStation>(entity, userSession.SynchronizationRole, entity.DepartmentId);

        group.resourceCreateInformationContract = new AdministrativeEntityCreateInformationContract()
        {
            CreatorDepartmentId = entity.Creator?.CreatorDepartmentStationId,
            DateCreated = entity.DateCreated,
            CreatorDepartment = await administrativeEntityService.GetCreatorDepartment(entity.Creator?.CreatorDepartmentStationId, entity.Creator?.SynchronizationRole)
        };

        // The channel is taken from the form's own channel list, so a channel missing from that
        // list leaves RadioChannel null.
        if (group.RadioChannelId != null)
        {
            group.RadioChannel = form.RadioChannels.Find(channel => channel.Id == group.RadioChannelId);
        }

        form.Group = group;
        return form;
    }

    /// <summary>
    /// Name and service type together form the uniqueness rule. excludeGroupTemplateId lets an edit
    /// ignore its own row; when it is null, every row counts, because no Id equals null.
    /// </summary>
    public async Task<bool> IsNameAndServiceTypeAlreadyUsed(string groupName, ResourceServicesEnum serviceType, Guid? excludeGroupTemplateId)
    {
        return await resourceGroupRepository.AnyAsync(f => f.Name == groupName && f.ServiceType == serviceType && f.Id != excludeGroupTemplateId);
    }

    /// <summary>
    /// Resources offered as members: not single-mission, not grouping, not deleted, and within the
    /// user's administrative departments. Inactive resources are still included, with IsActive
    /// reported.
    /// </summary>
    private async Task<List<SelectableResource>> GetAvailableResources()
    {
        var query = resourceRepository.GetAll()
            .Where(r => !r.IsSingleMissionResource && !r.IsGroupingResource && r.DeleteDate == null);
        query = await administrativeEntityService.ApplyAdministrativeDepartmentFilterAsync<Resource, ResourceAdministrativeDepartmentStation>(query);
        return await query.Select(r => new SelectableResource
        {
            RadioCall = r.RadioCall,
            Id = r.Id,
            RadioChannelId = r.RadioChannelId,
            IsActive = r.IsActive,
            Name = r.Name,
            NominalGroupLeaderCount = r.NominalGroupLeaderCount,
            NominalResourceLeaderCount = r.NominalResourceLeaderCount,
            NominalStaffCount = r.NominalStaffCount,
            NominalScbaCount = r.NominalScbaCount,
            Devices = r.ResourceDevices.Select(x => new ResourceDeviceContract(x.Id, x.MonitoringId, x.OPTA, x.ResourceId))
        }).ToListAsync();
    }

    /// <summary>
    /// Reconciles stored member rows with editContract.Members by resource id. Kept members are
    /// reused with an updated leader flag, new ids get new rows, and stored members missing from
    /// the list are deleted. Example: stored A and B, input B and C gives B reused, C created, A
    /// deleted.
    /// </summary>
    private async Task HandleUpdateMembers(AddEditResourceGroupFormInputContract editContract, ResourceGroupTemplate resourceGroupTemplate)
    {
        // Keyed by ResourceId, so two stored rows for the same resource in one template would make
        // ToDictionaryAsync throw.
        var existingGroupMembers = await resourceGroupTemplateMemberRepository.GetMany(m => m.ResourceGroupTemplateId == editContract.Id).ToDictionaryAsync(r => r.ResourceId);

        resourceGroupTemplate.ResourceGroupTemplateMembers = new List<ResourceGroupTemplateMember>();
        foreach (var resourceId in editContract.Members)
        {
            existingGroupMembers.TryGetValue(resourceId, out var existingMember);

            if (existingMember != null)
            {
                // The leader flag is recomputed for every kept member, so moving GroupLeaderId
                // clears it on the old leader.
                existingMember.IsGroupLeadingResource = editContract.GroupLeaderId == resourceId;
                resourceGroupTemplate.ResourceGroupTemplateMembers.Add(existingMember);
            }
            else
            {
                var resourceGroupTemplateMember = new ResourceGroupTemplateMember
                {
                    ResourceId = resourceId,
                    IsGroupLeadingResource = editContract.GroupLeaderId == resourceId,
                    ResourceGroupTemplateId = resourceGroupTemplate.Id,
                };

                resourceGroupTemplate.ResourceGroupTemplateMembers.Add(resourceGroupTemplateMember);
            }
        }

        // Only rows with a non-empty Id are counted, which leaves out new rows that were never
        // saved; the delete set below is then the stored members whose resource id is no longer
        // listed.
        var currentMemberIds = new HashSet<Guid>(resourceGroupTemplate.ResourceGroupTemplateMembers.Where(p => p.Id != Guid.Empty).Select(p => p.ResourceId));
        var membersToDelete = existingGroupMembers.Where(r => !currentMemberIds.Contains(r.Key)).Select(x => x.Value).ToArray();
        if (membersToDelete.Any())
        {
            await resourceGroupTemplateMemberRepository.DeleteRangeAsync(membersToDelete);
        }

        // New members reach the database through the template's collection on this update rather
        // than through the member repository.
        await resourceGroupRepository.UpdateAsync(resourceGroupTemplate);
    }

    /// <summary>
    /// Reconciles the template's device links with editContract.Devices by resource device id.
    /// Example: stored D1 and D2, input D2 and D3 gives D2 kept, D3 linked and D1 unlinked.
    /// </summary>
    private async Task HandleUpdateDevices(AddEditResourceGroupFormInputContract editContract, ResourceGroupTemplate resourceGroup)
    {
        resourceGroup.ResourceGroupTemplateDevices = resourceGroupTemplateDeviceRepository
            .GetMany(m => m.ResourceGroupTemplateId == editContract.Id).ToList();

        var idsOfResourceDevicesBeforeOperation = resourceGroup.ResourceGroupTemplateDevices.Select(x => x.ResourceDeviceId).ToList();
        var idsOfResourceDevicesWhichAreUpdated = new List<Guid>();
        var idsOfResourceDevicesWhichAreInserted = new List<Guid>();

        foreach (var device in editContract.Devices)
        {
            // Every input device is upserted as a resource device, including ones already linked,
            // so their details are saved even when the link stays.
            var resourceGroupDevice = await GetResourceGroupDevice(device);
            if (idsOfResourceDevicesBeforeOperation.Contains(resourceGroupDevice.ResourceDeviceId))
            {
                idsOfResourceDevicesWhichAreUpdated.Add(resourceGroupDevice.ResourceDeviceId);
                // For an already linked device the freshly built link object is dropped and the
                // stored link is kept.
                continue;
            }

            idsOfResourceDevicesWhichAreInserted.Add(resourceGroupDevice.ResourceDeviceId);
            resourceGroup.ResourceGroupTemplateDevices.Add(resourceGroupDevice);
            await resourceGroupTemplateDeviceRepository.AddAsync(resourceGroupDevice);
        }

        // Devices stored before but not seen in the input are removed; newly inserted ids were not
        // stored before, so they never fall into this set.
        var idsOfResourceDevicesWhichAreDeleted = idsOfResourceDevicesBeforeOperation.Except(idsOfResourceDevicesWhichAreUpdated);
        var resourceGroupTemplateDevicesToDelete = resourceGroup.ResourceGroupTemplateDevices.Where(x => idsOfResourceDevicesWhichAreDeleted.Contains(x.ResourceDeviceId));

        if (resourceGroupTemplateDevicesToDelete.Any())
        {
            await resourceGroupTemplateDeviceRepository.DeleteRangeAsync(resourceGroupTemplateDevicesToDelete);
        }
    }

    /// <summary>
    /// Builds one unsaved member per resource id in list order, marking only the one equal to
    /// groupLeaderId as leader; a null leader marks none.
    /// </summary>
    private List<ResourceGroupTemplateMember> CreateResourceGroupTemplateMemberEntities(List<Guid> memberResourceIds, Guid? groupLeaderId) =>
        memberResourceIds.Select(x => CreateResourceGroupTemplateMemberEntity(x, groupLeaderId)).ToList();

    private ResourceGroupTemplateMember CreateResourceGroupTemplateMemberEntity(Guid resourceId, Guid? groupLeaderId)
    {
        // ResourceGroupTemplateId is left unset; callers assign the result to a template's
        // ResourceGroupTemplateMembers collection.
        var resourceGroupTemplateMember = new ResourceGroupTemplateMember
        {
            ResourceId = resourceId,
            IsGroupLeadingResource = groupLeaderId == resourceId,
        };

        return resourceGroupTemplateMember;
    }

    /// <summary>
    /// Upserts devices one by one, in order, awaiting each before the next, and returns unsaved
    /// link rows.
    /// </summary>
    private async Task<List<ResourceGroupTemplateDevice>> CreateResourceGroupTemplateDeviceEntities(IEnumerable<ResourceDeviceContract> devices)
    {
        var templateDevices = new List<ResourceGroupTemplateDevice>();

        foreach (var device in devices)
        {
            templateDevices.Add(await GetResourceGroupDevice(device));
        }

        return templateDevices;
    }

    private async Task<ResourceGroupTemplateDevice> GetResourceGroupDevice(ResourceDeviceContract device)
    {
        // The link row holds only the resource device id returned by the upsert; its template id
        // is left for the caller's collection or repository to supply.
        var resourceDeviceId = await resourceDeviceModificationService.UpsertResourceDevice(device);
        var resourceGroupTemplateDevice = new ResourceGroupTemplateDevice
        {
            ResourceDeviceId = resourceDeviceId
        };

        return resourceGroupTemplateDevice;
    }

    /// <summary>
    /// Base query shared by the unique-value and export methods, ordered the same way as GetAll.
    /// </summary>
    public IQueryable<ResourceGroupTemplate> CreateGetAllQuery()
    {
        return resourceGroupRepository.GetAll().OrderBy(x => x.ServiceType).ThenBy(x => x.Name);
    }

    /// <inheritdoc />
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only Id, Name and ServiceType are read, untracked, to keep the query light.
        var allContracts = await CreateGetAllQuery().AsNoTracking().Select(x => new
        {
            x.Id,
            x.Name,
            x.ServiceType
        }).ToListAsync();

        // Each value pair mirrors the name plus service type uniqueness rule, with the service
        // type written as its enum name.
        return allContracts.Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name, x.ServiceType.ToString() })).ToList();
    }

    public async Task<IList<AddEditResourceGroupFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
    {
        // The rows are turned into input contracts, so each exported template has the same shape
        // that Add and Edit take.
        var all = await CreateGetAllQuery().Include(s => s.ResourceGroupTemplateDevices).Include(s => s.ResourceGroupTemplateMembers).Select(s => new AddEditResourceGroupFormInputContract(s)).ToListAsync();
        return all;
    }

    public async Task<IList<ResourceGroupImportContract>> GetEntitesGroupToExport()
    {
        // Include paths are strings here, loading members with their resources, devices with their
        // resource devices, and the related department, channel, type, district and symbol for the
        // import contract.
        var all = await resourceGroupRepository.GetAll("ResourceGroupTemplateMembers.Resource", "ResourceGroupTemplateDevices.ResourceDevice", "Department", "RadioChannel", "ResourceType", "District", "Symbol").Select(s => new ResourceGroupImportContract(s)).ToListAsync();
        return all;

    }
}
