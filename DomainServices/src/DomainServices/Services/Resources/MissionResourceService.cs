/*
 * Manages the resources assigned to a mission: adding them from a client request or from a
 * synchronization event, editing them, changing their alarm date and deleting them, while most
 * reads are passed straight to subservices. Add checks the mission, permissions, uniqueness and
 * licenses, then goes through AddResource, which creates or updates the Resource row and calls
 * AddMissionResource and, for grouping resources, StoreMembersOfGroupingResource.
 * AddResourceFromEvent follows the same steps with the ids and dates carried by a synchronization
 * event. Edit, EditAlarmDate and Delete change existing rows, using a transaction scope from the
 * data context provider. Changes are stored first, then published to other sites through the
 * synchronization subservice and announced to clients through the notification subservices. Add,
 * Edit, Delete and AddResourceFromEvent also queue a receivers-and-senders request for the mission
 * in the shared request container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Logging;
using static Common.Roles.RoleRights;
using Contracts.Mission.Resources;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Contracts.Settings;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Resources;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Resources;
using Microsoft.EntityFrameworkCore;
using MediatR;
using DomainModel.Common;

namespace DomainServices.Services.Resources;

internal partial class MissionResourceService : IMissionResourceService
{
    private static readonly SemaphoreSlim semaphoreSlim = new(1);
    /// <summary>
    /// Supplies the transaction scopes that EditAlarmDate, Edit and Delete open around their
    /// writes.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly ILogger logger;

    private readonly ISimulationTimerService simulationTimerService;

    private readonly ISpecialEquipmentService specialEquipmentService;

    private readonly IResourceGPSPositionSubservice resourceGpsPositionSubservice;
    private readonly IRepository<ResourceSpecialEquipment> resourceSpecialEquipmentRepository;
    private readonly IRepository<MissionEquipmentResource> missionEquipmentResourceRepository;
    private readonly IRepository<Resource> resourceRepository;

    private readonly IRepository<MissionResource>
        missionResourceRepository;

    private readonly IRepository<ResourceType> resourceTypeRepository;
    private readonly IRepository<Symbol> symbolRepository;
    private readonly IResourceDeviceReadingSubservice resourceDeviceReadingSubservice;
    private readonly IResourceDeviceModificationService resourceDeviceModificationService;
    private readonly IDispatchNoteSubservice dispatchNoteSubservice;
    private readonly IResourceMissionActivitySubservice resourceMissionActivitySubservice;
    private readonly IResourceGroupService resourceGroupService;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRoleConfigurationManager roleConfigurationManager;
    private readonly IResourceFMSSubservice resourceFmsSubservice;
    private readonly IMissionResourceMarkerSubservice missionResourceMarkerSubservice;
    private readonly IResourceFMSLogicSubservice resourceFmsLogicSubservice;
    private readonly IResourceMissionNotificationSubservice resourceMissionNotificationSubservice;
    private readonly IResourceFormSubservice resourceFormSubservice;
    private readonly IResourceQueryingService resourceQueryingService;
    private readonly IResourceUsageSubservice resourceUsageSubservice;
    private readonly IResourcePermissionService resourcePermissionService;
    /// <summary>
    /// Add, Edit, Delete and AddResourceFromEvent each queue a request here for the mission they
    /// touched, keyed by mission id and tagged with the current site.
    /// </summary>
    private readonly IAvailableMessageReceiversAndSendersRequestContainer messageReceiversAndSendersRequestContainer;
    private readonly IResourcePersonnelSubservice resourcePersonnelSubservice;
    private readonly IResourceSynchronizationSubservice resourceSynchronizationSubservice;
    private readonly IMissionOrganogramClientNotifier missionOrganogramClientNotifier;
    private readonly IResourceAuxiliaryDataService resourceAuxiliaryDataService;
    private readonly IOrganogramStandardService organogramStandardService;
    private readonly IResourceStatusService resourceStatusService;
    private readonly IResourceStaffSubservice resourceStaffSubservice;
    private readonly ILicenseManager licenseManager;
    private readonly IRepository<MissionResourceMarkerHistory> missionResourceMarkerHistoryRepository;
    private readonly ILocalizationProvider localizationProvider;
    private readonly global::Services.CommonServices.IOperationContext operationContext;
    private readonly IMediator mediator;
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IRepository<MissionEquipment> missionEquipmentRepository;
    private readonly IRepository<Mission> missionRepository;
    private readonly IOrganogramSynchronizationSubservice organogramSynchronizationSubservice;
    private readonly IResourceTelemetryDataService resourceTelemetryDataService;
    /// <summary>
    /// Used only through RecordTrackPointAsync, which writes a position point when a new mission
    /// resource has coordinates.
    /// </summary>
    private readonly IResourceTrackRecorder resourceTrackRecorder;

    /// <summary>
    /// Every dependency is stored as given, and the constructor checks none of them for null.
    /// </summary>
    public MissionResourceService(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ILogger logger,
        ISimulationTimerService simulationTimerService,
        ISpecialEquipmentService specialEquipmentService,
        IResourceGPSPositionSubservice resourceGpsPositionSubservice,
        IRepository<ResourceSpecialEquipment> resourceSpecialEquipmentRepository,
        IRepository<MissionEquipmentResource> missionEquipmentResourceRepository,
        IRepository<Resource> resourceRepository,
        IRepository<MissionResource> missionResourceRepository,
        IRepository<ResourceType> resourceTypeRepository,
        IRepository<Symbol> symbolRepository,
        IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
        IResourceDeviceModificationService resourceDeviceModificationService,
        IDispatchNoteSubservice dispatchNoteSubservice,
        IResourceMissionActivitySubservice resourceMissionActivitySubservice,
        IResourceGroupService resourceGroupService,
        IUserSessionManager userSessionManager,
        IRoleConfigurationManager roleConfigurationManager,
        IResourceFMSSubservice resourceFmsSubservice,
        IMissionResourceMarkerSubservice missionResourceMarkerSubservice,
        IResourceFMSLogicSubservice resourceFmsLogicSubservice,
        IResourceMissionNotificationSubservice resourceMissionNotificationSubservice,
        IResourceFormSubservice resourceFormSubservice,
        IResourceQueryingService resourceQueryingService,
        IResourceUsageSubservice resourceUsageSubservice,
        IResourcePermissionService resourcePermissionService,
        IAvailableMessageReceiversAndSendersRequestContainer messageReceiversAndSendersRequestContainer,
        IResourcePersonnelSubservice resourcePersonnelSubservice,
        IResourceSynchronizationSubservice resourceSynchronizationSubservice,
        IMissionOrganogramClientNotifier missionOrganogramClientNotifier,
        IResourceAuxiliaryDataService resourceAuxiliaryDataService,
        IOrganogramStandardService organogramStandardService,
        IResourceStatusService resourceStatusService,
        IResourceStaffSubservice resourceStaffSubservice,
        ILicenseManager licenseManager,
        IRepository<MissionResourceMarkerHistory> missionResourceMarkerHistoryRepository,
        ILocalizationProvider localizationProvider,
        global::Services.CommonServices.IOperationContext operationContext,
        IMediator mediator,
        IRepository<OrganogramArea> organogramAreaRepository,
        IRepository<MissionEquipment> missionEquipmentRepository,
        IRepository<Mission> missionRepository,
        IOrganogramSynchronizationSubservice organogramSynchronizationSubservice,
        IResourceTelemetryDataService resourceTelemetryDataService,
        IResourceTrackRecorder resourceTrackRecorder
    )
    {
        this.dataContextProvider = dataContextProvider;
        this.logger = logger;
        this.simulationTimerService = simulationTimerService;
        this.specialEquipmentService = specialEquipmentService;
        this.resourceGpsPositionSubservice = resourceGpsPositionSubservice;
        this.resourceSpecialEquipmentRepository = resourceSpecialEquipmentRepository;
        this.missionEquipmentResourceRepository = missionEquipmentResourceRepository;
        this.resourceRepository = resourceRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.resourceTypeRepository = resourceTypeRepository;
        this.symbolRepository = symbolRepository;
        this.resourceDeviceReadingSubservice = resourceDeviceReadingSubservice;
        this.resourceDeviceModificationService = resourceDeviceModificationService;
        this.dispatchNoteSubservice = dispatchNoteSubservice;
        this.resourceMissionActivitySubservice = resourceMissionActivitySubservice;
        this.resourceGroupService = resourceGroupService;
        this.userSessionManager = userSessionManager;
        this.roleConfigurationManager = roleConfigurationManager;
        this.resourceFmsSubservice = resourceFmsSubservice;
        this.missionResourceMarkerSubservice = missionResourceMarkerSubservice;
        this.resourceFmsLogicSubservice = resourceFmsLogicSubservice;
        this.resourceMissionNotificationSubservice = resourceMissionNotificationSubservice;
        this.resourceFormSubservice = resourceFormSubservice;
        this.resourceQueryingService = resourceQueryingService;
        this.resourceUsageSubservice = resourceUsageSubservice;
        this.resourcePermissionService = resourcePermissionService;
        this.messageReceiversAndSendersRequestContainer = messageReceiversAndSendersRequestContainer;
        this.resourcePersonnelSubservice = resourcePersonnelSubservice;
        this.resourceSynchronizationSubservice = resourceSynchronizationSubservice;
        this.missionOrganogramClientNotifier = missionOrganogramClientNotifier;
        this.resourceAuxiliaryDataService = resourceAuxiliaryDataService;
        this.organogramStandardService = organogramStandardService;
        this.resourceStatusService = resourceStatusService;
        this.resourceStaffSubservice = resourceStaffSubservice;
        this.licenseManager = licenseManager;
        this.missionResourceMarkerHistoryRepository = missionResourceMarkerHistoryRepository;
        this.localizationProvider = localizationProvider;
        this.operationContext = operationContext;
        this.mediator = mediator;
        this.organogramAreaRepository = organogramAreaRepository;
        this.missionEquipmentRepository = missionEquipmentRepository;
        this.missionRepository = missionRepository;
        this.organogramSynchronizationSubservice = organogramSynchronizationSubservice;
        this.resourceTelemetryDataService = resourceTelemetryDataService;
        this.resourceTrackRecorder = resourceTrackRecorder;
    }

    /// <summary>
    /// The form data comes wholly from the form subservice; no permission or mission checks are
    /// made here.
    /// </summary>
    public async Task<MissionResourceFormContract> GetForm(Guid missionId)
    {
        return await this.resourceFormSubservice.GetForm(missionId);
    }

    public async Task<EditMissionResourceFormContract> GetEditForm(Guid missionId, Guid resourceId)
    {
        return await this.resourceFormSubservice.GetEditForm(missionId, resourceId);
    }

    /// <summary>
    /// Reads the FMS projection of one mission resource and maps it into the DTO that clients
    /// receive, or returns null when there is no projection for the id.
    /// </summary>
    public MissionRelatedResourceDto GetById(Guid id, bool isMultiMissionActive = false)
    {
        var resource = this.resourceFmsSubservice.GetResourceFMS(id);
        // All stored timestamps are converted with ToLocalTime, so the DTO carries server-local
        // times instead of the stored values.
        return resource == null ? null :
            new MissionRelatedResourceDto
            {
                Id = resource.MissionResourceId,
                ResourceId = resource.ResourceId,
                MissionId = resource.MissionId,
                StartDate = resource.StartDate?.ToLocalTime(),
                YearId = resource.YearId,
                FMS = resource.FMSResourceStatus == null ? null : new FMSResourceStatusResourceContract(resource.FMSResourceStatus.Value),
                Name = resource.Name,
                Staff = resource.Staff,
                FMSStatusAlarmed = resource.FMSStatusAlarmed?.ToLocalTime(),
                FMSStatusMarch = resource.FMSStatusMarch?.ToLocalTime(),
                FMSStatusArrived = resource.FMSStatusArrived?.ToLocalTime(),
                FMSStatusFinished = resource.FMSStatusFinished?.ToLocalTime(),
                FMSStatusStation = resource.FMSStatusStation?.ToLocalTime(),
                IsParentMission = resource.IsParentMission && isMultiMissionActive,
                ResourceWorkingStatusEnum = resource.ResourceWorkingStatus,
                ResourceMissionStatusEnum = resource.ResourceMissionStatusEnum,
                HasFmsHistory = resource.HasFmsHistory,
                MissionDispatchNumber = resource.MissionDispatchNumber
            };
    }

    /// <summary>
    /// Adds resources to a mission and returns a result code together with dispatch note data. The
    /// mission must exist and be unlocked, and the request passes permission, uniqueness, usage and
    /// license checks before anything is written. Only the first resource that is not already in
    /// the mission is added in one call. A mission resource that lands in another mission is copied
    /// there, and every added pair is then published and announced.
    /// </summary>
    public async Task<AddResourcesResultContract> Add(AddResourcesContract addResourceContract)
    {
        try
        {
            CheckResourceIdUsageInOtherMissionsResult checkOtherResourcesUsage =
                await this.resourceUsageSubservice.CheckResourceIdUsageInOtherMissions(addResourceContract.MissionId, addResourceContract.Resources);

            var missionId = addResourceContract.MissionId;

            // The mission is loaded together with its mission resources, their resources and
            // resource types, because the subservice calls below receive this mission entity.
            var mission = await this.missionRepository.GetAll()
                .Include(q => q.MissionResources)
                .ThenInclude(q => q.Resource)
                .ThenInclude(q => q.ResourceType)
                .FirstOrDefaultAsync(q => q.Id == missionId)
                .ConfigureAwait(false);

            if (mission == null)
            {
                return new AddResourcesResultContract(ResourceAddEditResultEnum.MissionNotFound, null);
            }

            // A locked mission is refused before any permission check or write takes place.
            if (mission.IsLocked)
            {
                return new AddResourcesResultContract(ResourceAddEditResultEnum.MissionCannotBeChangedBecauseClosed, null);
            }

            // Permission is checked once for each distinct service type in the request, not once
            // for each resource.
            await this.resourcePermissionService.CheckPermissions(this.GetInvolvedServiceTypes(addResourceContract.Resources), EResourceManagementRights.Write);

            // For training or simulation missions, each requested resource's usage record is
            // adjusted before the uniqueness checks below run.
            if (this.resourceUsageSubservice.IsTrainingOrSimulation(mission))
            {
                foreach (AddResourceInputContract resource in addResourceContract.Resources)
                {
                    await this.resourceUsageSubservice.ModifyResourceUsages(missionId, resource).ConfigureAwait(false);
                }
            }

            // When the request itself repeats a resource id, the list-level result is used and the
            // mission-wide check is skipped. For ids [A, B, A] only A is reported as used, so only
            // the B entry survives the filter below.
            CheckResourceIdUniquenessInMissionResult
                checkResourceIdUniquenessInMissionResult = this.ResourceIdUniquenessInList(addResourceContract.Resources) ??
                                                           await this.resourceUsageSubservice.CheckResourceIdUniquenessInMission(
                                                               missionId,
                                                               addResourceContract.Resources);

            var checkNameUniquenessResult = await this.resourceUsageSubservice.CheckNameUniqueness(missionId, addResourceContract.Resources);

            // Resources whose id is reported as already used are dropped here. Resources without
            // an id stay, because the result reports nothing for them.
            var resourcesNotAlreadyInMission = addResourceContract.Resources.Where(r => !checkResourceIdUniquenessInMissionResult.IsAlreadyUsed(r.Id)).ToArray();

            // Resources that must be created or duplicated onto a new on-flight mission are taken
            // out of the save set here.
            List<AddResourceInputContract> resourcesToCreateOrDuplicateToNewOnFlight = this.resourceUsageSubservice.GetResourcesToCreateOrDuplicateToNewOnFlight(mission, resourcesNotAlreadyInMission);

            // The set left after removing the on-flight resources is used only for the
            // CheckCanAddResource check below; the add itself still works from
            // resourcesNotAlreadyInMission.
            var resourcesToSave = resourcesNotAlreadyInMission.Except(resourcesToCreateOrDuplicateToNewOnFlight).ToArray();

            // A false answer ends the call with a localized message, before any license check or
            // write.
            var canAddResource = await this.resourceUsageSubservice.CheckCanAddResource(resourcesToSave);
            if (!canAddResource)
            {
                return new AddResourcesResultContract(ResourceAddEditResultEnum.CreateResourceNotPossible, null)
                {
                    Message = this.localizationProvider.GetLocalizedValue("Resource_UpsertForResourcesNotAllowed")
                };
            }

            // These two lists are filled in step, so index i of addedResources belongs to index i
            // of succesfullyAddedResources; the publishing loop below reads both lists by the same
            // index.
            List<Tuple<Resource, MissionResource>> addedResources = [];
            List<AddResourceInputContract> succesfullyAddedResources = [];

            // The whole request is checked against the license limits first. The exception thrown
            // here is caught by this method's own catch block, logged, and the method then returns
            // the result after that block.
            var addResourceContractCheckLicenseResult = await this.licenseManager.CheckLicenseLimitForAddMissionResourceResult(missionId, addResourceContract);
            if (!addResourceContractCheckLicenseResult.IsValid)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(addResourceContractCheckLicenseResult),
                    ClientMessage = new TranslatedClientMessage(addResourceContractCheckLicenseResult.Message, addResourceContractCheckLicenseResult.Parameters)
                });
            }

            // Only the first remaining resource is processed in this call, so the lists above hold
            // at most one entry.
            var resourceToAddToMission = resourcesNotAlreadyInMission.FirstOrDefault();
            if (resourceToAddToMission == null)
            {
                // With nothing left to add, GetAddResult gets an empty list and reports
                // FailedDueToExistingResourceId.
                return new AddResourcesResultContract(this.GetAddResult(succesfullyAddedResources, addResourceContract), null);
            }

            // The single resource is checked against the license again; an invalid result leads to
            // the CreateResourceNotPossible branch below and not to an exception.
            var addResourceCheckLicenseResult = await this.licenseManager.CheckLicenseLimitForAddMissionResourceResult(missionId, resourceToAddToMission);

            // Resolves the organogram area of the input and may repoint the input to another
            // mission. The input's ChildMissionTobeAddedTo and OrganogramArea are changed in place
            // before AddResource reads it.
            var shouldNotAssignMissionAreaAsOrganogram = await this.CheckAssignMissionResourceToNewMission(resourceToAddToMission, missionId).ConfigureAwait(false);
            // The mission is read again here, so a mission deleted or locked since the first read
            // stops the add.
            var canAdd = await CanAddMissionResource(missionId);
            if (addResourceCheckLicenseResult.IsValid && canAdd)
            {
                (Resource resourceEntity, MissionResource missionResourceEntity) =
                    await this.AddResource(missionId, resourceToAddToMission, checkResourceIdUniquenessInMissionResult, false);

                addedResources.Add(new Tuple<Resource, MissionResource>(resourceEntity, missionResourceEntity));
                succesfullyAddedResources.Add(resourceToAddToMission);

                // True only when the input's organogram area is of mission type and belongs to a
                // different mission than this one; the mission area organogram is then created
                // from the template for this mission.
                if (shouldNotAssignMissionAreaAsOrganogram)
                {
                    var createMissionAreaAsOrganogramFromTemplate = new CreateMissionAreaAsOrganogramFromTemplateContract(missionId, missionId, ignoreValidation: true, isSAR: true);
                    await this.organogramStandardService.CreateMissionAreaAsOrganogramFromTemplate(createMissionAreaAsOrganogramFromTemplate).ConfigureAwait(false);
                }

                // When the mission resource returned by AddResource carries another mission id,
                // the resource is added again for that mission, and the copy is what gets
                // published and announced.
                if (missionResourceEntity.MissionId != missionId)
                {
                    AddResourceInputContract addResourceInput = resourceToAddToMission;

                    var isFromAPI = false;
                    missionResourceEntity = await this.CreateOrCopyResourceToNewOnFlightMission(missionResourceEntity, addResourceInput, isFromAPI);
                    // The last entry is replaced and not appended, so the index pairing with
                    // succesfullyAddedResources stays intact.
                    addedResources[^1] = new Tuple<Resource, MissionResource>(resourceEntity, missionResourceEntity);
                }
            }
            else
            {
                return new AddResourcesResultContract(ResourceAddEditResultEnum.CreateResourceNotPossible, null)
                {
                    Message = this.localizationProvider.GetLocalizedValue("Resource_UpsertForResourcesNotAllowed")
                };
            }

            // Each added resource is published to the other sites and announced to the clients.
            for (var i = 0; i < addedResources.Count; i++)
            {
                (Resource addedResource, MissionResource addedMissionResource) = (addedResources[i].Item1, addedResources[i].Item2);
                // The resource and the mission resource are each published with their own id and
                // creation date, and the mission resource also with its delete date, so other
                // sites can create them with the same keys.
                await this.resourceSynchronizationSubservice.PublishCreateMissionResourceEvent(succesfullyAddedResources[i],
                    new BaseSynchronizationDependentItemCreateContract(addedResource.Id, addedResource.DateCreated),
                    new BaseSynchronizationDependentItemCreateContract(addedMissionResource.Id, addedMissionResource.DateCreated, addedMissionResource.DeleteDate),
                    addedMissionResource.MissionId, addedMissionResource.SiteId);
                // Clients are told about the mission the mission resource was finally stored
                // under, which can differ from the requested mission after a copy.
                await this.resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
                {
                    ActionType = ActionTypeEnum.Add,
                    MissionId = addedMissionResource.MissionId,
                    MissionResourceId = addedMissionResource.Id,
                    ResourceMissionStatus = addedMissionResource.ResourceMissionStatusEnum
                });
            }

            // Dispatch notes are fetched for the ids of the stored mission resources, so a copied
            // resource's notes come from the copy.
            return new AddResourcesResultContract(this.GetAddResult(succesfullyAddedResources, addResourceContract), null)
            {
                DispatchNotesData = await this.dispatchNoteSubservice.GetDispatchNotesData(addedResources.Select(r => r.Item2.Id))
            };
        }
        catch (Exception exception)
        {
            // Any exception from the steps above, including validation and license exceptions, is
            // logged and swallowed here; execution then continues after the finally block.
            this.logger.Error(exception);
        }
        finally
        {
            // Runs on every exit path, including the early returns, so the request container
            // always gets an entry for the requested mission.
            this.messageReceiversAndSendersRequestContainer.TryAdd(addResourceContract.MissionId, new AvailableMessageReceiversAndSendersRequestDto(addResourceContract.MissionId, await this.userSessionManager.GetCurrentSiteIdAuthorized()));
        }

        // Reached only after an exception was logged in the catch block.
        return new AddResourcesResultContract(ResourceAddEditResultEnum.MissionCannotBeChangedBecauseClosed, null);
    }

    /// <summary>
    /// Links each listed special equipment to the mission resource. Equipment without an id is
    /// first created through the special equipment service, and its new id is written back into the
    /// input item. A resource-level ResourceSpecialEquipment row is added when the resource does
    /// not have one yet. One MissionEquipment row per equipment is kept for the mission, and a
    /// MissionEquipmentResource link is made for every item.
    /// </summary>
    private async Task AddMissionEquipmentWithResources(List<ResourceSpecialEquipmentContract> equipment, Guid missionId,
        MissionResource missionResource)
    {
        var createdMissionEquipmentList = new List<MissionEquipment>();
        var missionEquipmentResources = new List<MissionEquipmentResource>();

        // The mission's existing equipment is loaded once, and rows created in the loop are
        // appended to it. Two items with the same equipment id therefore share one
        // MissionEquipment: the first item creates it and the second finds it in the list.
        var alreadyExistingMissionEquipmentList = await this.missionEquipmentRepository.GetAll()
            .Where(q => q.MissionId == missionId)
            .ToListAsync();

        foreach (var item in equipment)
        {
            // Writing the new id back into the item lets the lookups below and the caller see the
            // created equipment.
            if (item.SpecialEquipmentId == null)
            {
                var result = await this.specialEquipmentService.Add(
                    new SpecialEquipmentFormInputContract
                    {
                        Id = Guid.NewGuid(),
                        Name = item.SpecialEquipmentName,
                        UnitOfMeasure = item.UnitOfMeasure
                    });

                item.SpecialEquipmentId = result.Id;
            }

            // Guid.Empty is only a placeholder; it is replaced below whenever no mission equipment
            // matched.
            var alreadyExistingMissionEquipment =
                alreadyExistingMissionEquipmentList.Where(q => q.EquipmentId == item.SpecialEquipmentId)
                    .FirstOrDefault();
            var missionEquipmentId = alreadyExistingMissionEquipment != null ? alreadyExistingMissionEquipment.Id : Guid.Empty;

            // Looks up whether the base resource already owns this equipment; the row found here
            // also supplies the amount used for a new mission equipment row.
            var resourceSpecialEquipment = await this.resourceSpecialEquipmentRepository.GetAll()
                .Where(q => q.ResourceId == missionResource.ResourceId && q.SpecialEquipmentId == item.SpecialEquipmentId)
                .FirstOrDefaultAsync();

            // Only a missing resource-level row is added; an existing row keeps its amount
            // unchanged.
            if (resourceSpecialEquipment == null)
            {
                await this.resourceSpecialEquipmentRepository.AddAsync(
                    new ResourceSpecialEquipment
                    {
                        Id = Guid.NewGuid(),
                        DateCreated = DateTime.UtcNow,
                        DateModified = DateTime.UtcNow,
                        DateInsertedInDatabase = DateTime.UtcNow,
                        DateUpdatedInDatabase = DateTime.UtcNow,
                        DateModifiedHasBeenSet = true,
                        ResourceId = missionResource.ResourceId,
                        SpecialEquipmentId = item.SpecialEquipmentId,
                        Amount = item.Amount
                    });
            }

            if (Equals(alreadyExistingMissionEquipment, null))
            {
                // Supplied takes the resource's stored amount when a row already existed,
                // otherwise the item's amount. A row added just above is not assigned to
                // resourceSpecialEquipment, so in that case the item's amount is used.
                var createdMissionEquipment = new MissionEquipment
                {
                    Id = Guid.NewGuid(),
                    DateCreated = DateTime.UtcNow,
                    DateModified = DateTime.UtcNow,
                    DateInsertedInDatabase = DateTime.UtcNow,
                    DateUpdatedInDatabase = DateTime.UtcNow,
                    DateModifiedHasBeenSet = true,
                    EquipmentId = item.SpecialEquipmentId ?? Guid.Empty,
                    MissionId = missionId,
                    Supplied = resourceSpecialEquipment?.Amount ?? item.Amount
                };

                createdMissionEquipmentList.Add(createdMissionEquipment);
                // Adding the new row to the lookup list is what makes later items with the same
                // equipment reuse it.
                alreadyExistingMissionEquipmentList.Add(createdMissionEquipment);
                missionEquipmentId = createdMissionEquipment.Id;
            }

            missionEquipmentResources.Add(
                new MissionEquipmentResource
                {
                    Id = Guid.NewGuid(),
                    DateCreated = DateTime.UtcNow,
                    DateModified = DateTime.UtcNow,
                    DateInsertedInDatabase = DateTime.UtcNow,
                    DateUpdatedInDatabase = DateTime.UtcNow,
                    DateModifiedHasBeenSet = true,
                    MissionResourceId = missionResource.Id,
                    MissionEquipmentId = missionEquipmentId
                });
        }

        // New mission equipment is stored before the links that point at it.
        await this.missionEquipmentRepository.AddRangeAsync(createdMissionEquipmentList);
        await this.missionEquipmentResourceRepository.AddRangeAsync(missionEquipmentResources);
    }

    /// <summary>
    /// Builds a MissionResource for the given resource and mission from the contract, fills in
    /// positions, crew, alarm date, telemetry id, devices and symbol, stores it, and records a
    /// track point. Callers that replay synchronization events pass the original id, creation date
    /// and delete date, so the row matches the one at the source.
    /// </summary>
    private async Task<MissionResource> AddMissionResource(
        Guid missionId,
        ResourceContract resource,
        Guid resourceId,
        Guid? groupingMissionResourceId = null,
        DateTime? dateCreated = null,
        Guid? missionResourceId = null,
        DateTime? deleteDate = null
    )
    {
        // A target position is stored only when the contract has one, together with the contract's
        // target position date.
        var missionResource = resource.GetMissionResource(resourceId, missionId, groupingMissionResourceId);
        if (resource.TargetLocation != null)
        {
            missionResource.SetTargetMapPosition(new GeoLocation(
                resource.TargetLocation.MapLongitude,
                resource.TargetLocation.MapLatitude,
                resource.TargetLocation.MapAddress), resource.TargetMapPositionDate
            );
        }

        if (resource.Location != null)
        {
            missionResource.SetMapPosition(new GeoLocation(resource.Location.MapLongitude, resource.Location.MapLatitude,
                resource.Location.MapAddress));
        }

        // A given id is kept as is, which lets a synchronization replay create the row under the
        // sender's id; otherwise a new id is generated.
        missionResource.Id = missionResourceId ?? Guid.NewGuid();
        missionResource.DateCreated = dateCreated ?? DateTime.UtcNow;
        // A null deleteDate keeps whatever delete date the contract produced instead of clearing
        // it.
        missionResource.DeleteDate = deleteDate ?? missionResource.DeleteDate;

        // The actual crew is set from the contract's crew size by the staff subservice before the
        // row is stored.
        this.resourceStaffSubservice.SetActualCrew(missionResource, resource.ResourceCrewSize);

        // An alarm date already on the entity wins; otherwise the creation date is used, then the
        // current UTC time.
        missionResource.AlarmDate = missionResource.AlarmDate ?? dateCreated ?? DateTime.UtcNow;
        missionResource.TelemetryId = resource.TelemetryId;
        // Both coordinates must be present for the resource to become visible on the map and to
        // get a marker history entry.
        if (missionResource.MapLatitude != null && missionResource.MapLongitude != null)
        {
            missionResource.IsVisibleOnMap = true;
            await this.missionResourceMarkerSubservice.AddMarkerHistoryEntryAsync(resourceId, missionId, true);
        }

        // Only AddResourceInputContract carries devices. A null device list leaves
        // MissionResourceDevices null, and each device takes its dates from dateCreated when
        // given.
        if (resource is AddResourceInputContract resourceWithDevices)
        {
            missionResource.MissionResourceDevices = resourceWithDevices.Devices?.Select(x => new MissionResourceDevice
            {
                MonitoringId = x.MonitoringId,
                OPTA = x.OPTA,
                DateCreated = dateCreated ?? DateTime.UtcNow,
                DateModified = dateCreated ?? DateTime.UtcNow,
                DateInsertedInDatabase = dateCreated ?? DateTime.UtcNow,
                DateUpdatedInDatabase = dateCreated ?? DateTime.UtcNow,
                MissionResourceId = missionResource.Id
            }).ToList();
        }

        // A symbol id that matches no stored symbol is cleared, so the row never points at a
        // missing symbol; a null symbol id matches nothing and stays null.
        if (!this.symbolRepository.Any(s => s.Id == missionResource.SymbolId))
        {
            missionResource.SymbolId = null;
        }

        this.logger.WorkflowInfo($"Adding MissionResource To Database MissionId:{missionId} ResourceId{resourceId}");
        await this.missionResourceRepository.AddAsync(missionResource);
        // The track point is written after the row is added, with the creation date and the Device
        // source.
        await this.RecordTrackPointAsync(missionResource, dateCreated ?? DateTime.UtcNow, ResourceDataSourceEnum.Device);

        return missionResource;
    }

    /// <summary>
    /// Hands the mission resource's current position to the track recorder. Without both latitude
    /// and longitude nothing is recorded and a completed task is returned.
    /// </summary>
    private Task RecordTrackPointAsync(
        MissionResource missionResource,
        DateTime modified,
        ResourceDataSourceEnum mapPositionSource)
    {
        if (missionResource.MapLatitude == null || missionResource.MapLongitude == null)
        {
            return Task.CompletedTask;
        }

        return this.resourceTrackRecorder.RecordAsync(
            missionResource.SiteId,
            missionResource.ResourceId,
            missionResource.Id,
            missionResource.MissionId,
            missionResource.MapLatitude.Value,
            missionResource.MapLongitude.Value,
            modified,
            mapPositionSource);
    }

    /// <summary>
    /// Sets a new alarm date on a mission resource and returns false without saving when the date
    /// is later than any FMS timestamp already recorded. A null contract throws
    /// ArgumentNullException, and an unknown mission resource id throws a plain exception with the
    /// id in its message.
    /// </summary>
    public async Task<bool> EditAlarmDate(MissionResourceAlarmDateContract missionResourceAlarmDateHistoryContract)
    {
        if (missionResourceAlarmDateHistoryContract == null)
        {
            throw new ArgumentNullException(nameof(missionResourceAlarmDateHistoryContract));
        }

        var missionResource =
            await this.missionResourceRepository.GetSingleByIdAsync(missionResourceAlarmDateHistoryContract
                .MissionResourceId);
        if (missionResource == null)
        {
            throw new Exception(
                $"MissionResource with id {missionResourceAlarmDateHistoryContract.MissionResourceId} could not be found");
        }

        // Comparison is to the minute, and a missing timestamp becomes DateTime.MaxValue, so it
        // never blocks. With arrival at 10:15:40, an alarm of 10:15:59 is accepted because both
        // truncate to 10:15, while 10:16:00 is rejected.
        if (this.TruncateToMinute(missionResourceAlarmDateHistoryContract.AlarmDate) >
            this.TruncateToMinute(missionResource.FMSStatusArrived ?? DateTime.MaxValue)
            || this.TruncateToMinute(missionResourceAlarmDateHistoryContract.AlarmDate) >
            this.TruncateToMinute(missionResource.FMSStatusFinished ?? DateTime.MaxValue)
            || this.TruncateToMinute(missionResourceAlarmDateHistoryContract.AlarmDate) >
            this.TruncateToMinute(missionResource.FMSStatusMarch ?? DateTime.MaxValue)
            || this.TruncateToMinute(missionResourceAlarmDateHistoryContract.AlarmDate) >
            this.TruncateToMinute(missionResource.FMSStatusStation ?? DateTime.MaxValue))
        {
            return false;
        }

        // The alarm date and, when needed, the initial in-mission status are stored together in
        // one transaction.
        using (var scope = this.dataContextProvider.CreateTransactionScope())
        {
            missionResource.AlarmDate = missionResourceAlarmDateHistoryContract.AlarmDate;
            // A mission resource without any in-mission FMS status starts at Status0, dated at the
            // new alarm date.
            if (!missionResource.InMissionFMSStatusEnum.HasValue)
            {
                missionResource.InMissionFMSStatusEnum = FMSResourceStatusEnum.Status0;
                missionResource.InMissionFMSStatusDate = missionResource.AlarmDate;
            }

            await this.missionResourceRepository.UpdateAsync(missionResource);
            await scope.CommitAsync();
        }

        // The client notification is sent only after the commit and uses the mission id from the
        // contract.
        await this.resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
        {
            ActionType = ActionTypeEnum.Update,
            MissionId = missionResourceAlarmDateHistoryContract.MissionId,
            MissionResourceId = missionResource.Id
        });

        return true;
    }

    /// <summary>
    /// Updates one mission resource from edit input. It checks permission unless told not to, then
    /// the license, the mission lock, duplicate use in the mission, name uniqueness and whether the
    /// resource moved to another mission. Devices, alarm date, group members and FMS timestamps are
    /// then changed and stored in one transaction, published to other sites and announced to every
    /// mission that uses the resource. Exceptions are logged and turned into the result after the
    /// finally block.
    /// </summary>
    public async Task<EditResourceResultContract> Edit(
        Guid missionId,
        EditResourceInputContract data,
        DateTime? dateModified = null,
        bool ignorePermissions = false,
        bool resetFmsTimestamps = false)
    {
        try
        {
            if (!ignorePermissions)
            {
                await this.resourcePermissionService.CheckPermissions(data.ServiceType, EResourceManagementRights.Write);
            }

            // Resource and MissionResourceDevices are loaded with the entity because the license
            // check and the device update below read them. data.Id.Value throws when the input has
            // no id, and that is caught below.
            var missionResourceEntity = await this.missionResourceRepository.GetSingleByIdAsync(data.Id.Value,
                "Resource", "MissionResourceDevices");

            // The license check returns a flag and a ready-made result; a failed check returns
            // that result unchanged.
            var missionFeatureLicenseCheck = await this.licenseManager.CheckLicenseLimitForAddMissionResource(missionResourceEntity, data);
            if (!missionFeatureLicenseCheck.Item1)
            {
                return missionFeatureLicenseCheck.Item2;
            }

            // Repoints missionResourceEntity.MissionId and Mission in memory when the chosen
            // organogram area lies in another mission. The returned tuple is not used, but the
            // changed MissionId is compared further down.
            var shouldNotAssignMissionAreaAsOrganogram = await this.CheckAssignMissionResourceToNewMission(data.OrganogramArea, missionResourceEntity);

            var mission = await this.missionRepository.GetSingleByIdAsync(missionResourceEntity.MissionId);

            if (mission.IsLocked)
            {
                return new EditResourceResultContract
                {
                    Result = ResourceAddEditResultEnum.MissionCannotBeChangedBecauseClosed
                };
            }

            // For training or simulation missions the usage records are adjusted before any other
            // check.
            if (this.resourceUsageSubservice.IsTrainingOrSimulation(mission))
            {
                await this.resourceUsageSubservice.ModifyResourceUsages(missionId, data).ConfigureAwait(false);
            }

            // Usage in other missions is read before anything changes, and it later decides which
            // missions get the update notification.
            var editMissionResourceIdUsageInOtherMissionsResult = await this.resourceQueryingService.GetUsageInformation(missionResourceEntity.ResourceId, missionResourceEntity.ResourceGroupTemplateId, missionId);

            // Another live mission resource of the same resource in this mission blocks the edit;
            // deleted rows, with a DeleteDate, are ignored.
            var isResourceAlreadyInMission = await this.missionResourceRepository.AnyAsync(mr => mr.MissionId == missionId
                                                                                                 && mr.ResourceId == missionResourceEntity.ResourceId
                                                                                                 && mr.Id != missionResourceEntity.Id
                                                                                                 && mr.DeleteDate == null);
            if (isResourceAlreadyInMission)
            {
                return new EditResourceResultContract
                {
                    Result = ResourceAddEditResultEnum.FailedDueToResourceAlreadyExistsInMission
                };
            }

            // Name and service type together must be unused by other mission resources; the entity
            // being edited is excluded by its id.
            var isNameAlreadyUsed = await this.resourceQueryingService.IsNameAndServiceTypeAlreadyUsed(data.Name, data.ServiceType, missionResourceEntity.Id);
            if (isNameAlreadyUsed)
            {
                return new EditResourceResultContract
                {
                    Result = ResourceAddEditResultEnum.DuplicatedName
                };
            }

            // A mission resource that now belongs to another mission means the resource exists
            // elsewhere, so the edit stops.
            if (missionResourceEntity.MissionId != missionId)
            {
                return new EditResourceResultContract
                {
                    Result = ResourceAddEditResultEnum.ResourceExists
                };
            }

            // Devices are merged onto the tracked entity with the given modification time, before
            // the transaction opens.
            var missionResource = this.UpdateMissionResourceDevices(data, missionResourceEntity, dateModified ?? DateTime.UtcNow);

            // Declared with using var, so the scope is disposed at the end of the method; only the
            // CommitAsync call below makes its writes final.
            using var scope = this.dataContextProvider.CreateTransactionScope();

            // An edited mission resource without an alarm date gets the current UTC time.
            if (missionResource.AlarmDate == null)
            {
                DateTime createdAt = missionResource.AlarmDate ?? DateTime.UtcNow;
                missionResource.AlarmDate = createdAt;
            }

            MissionResource updatedMissionResourceEntity = missionResourceEntity;
            // Group members are replaced only for grouping resources that send a member list; a
            // null list leaves the members as they are.
            if (data.IsGroupingResource && data.Members != null)
            {
                await this.resourceGroupService.UpdateGroupMembers(missionResourceEntity, data.Members, dateModified);
            }

            // Training and simulation missions also get the mission area organogram built from the
            // template for this mission.
            var isMissionResourceTrainingOrSimulation = this.resourceUsageSubservice.IsTrainingOrSimulation(mission);
            if (isMissionResourceTrainingOrSimulation)
            {
                MissionResource resource = await this.missionResourceRepository.GetSingleByIdAsync(updatedMissionResourceEntity.ResourceId);
                missionResource.ResourceId = resource.ResourceId;
                await this.organogramStandardService.CreateMissionAreaAsOrganogramFromTemplate(new CreateMissionAreaAsOrganogramFromTemplateContract(missionId, missionId, ignoreValidation: true, isSAR: true));
            }

            // Runs after the alarm date is filled in, because FMS timestamps earlier than the
            // alarm date are ignored there.
            SetMissionResourceFmsTimeStamps(data.FMSStatus, data.FMSStatusTimestamp, missionResource);
            await this.missionResourceRepository.UpdateAsync(missionResource);

            // Role configurations are refreshed inside the transaction, after the mission resource
            // update.
            await this.roleConfigurationManager.RefreshRoleConfigurations();

            // A marker history entry is written for the resource on every edit, with the same
            // visibility flag that AddMissionResource uses.
            await this.missionResourceMarkerSubservice.AddMarkerHistoryEntryAsync(missionResource.ResourceId, missionResource.MissionId, true);

            // Publishing and notifications follow the commit, so other sites and clients are only
            // told about stored changes.
            await scope.CommitAsync().ConfigureAwait(false);

            // The edit event carries dateModified when given, otherwise the current UTC time, as
            // the change time for other sites.
            await this.resourceSynchronizationSubservice.PublishEditMissionResourceEvent(data, missionResource.ResourceId, missionId, missionResource.SiteId, dateModified ?? DateTime.UtcNow);

            // The change is announced for every other mission that uses the resource. The
            // resource's own mission is announced only when there are no such usages.
            if (editMissionResourceIdUsageInOtherMissionsResult.Missions.Any())
            {
                foreach (var missionUsage in editMissionResourceIdUsageInOtherMissionsResult.Missions)
                {
                    await this.resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
                    {
                        ActionType = ActionTypeEnum.Update,
                        MissionId = missionUsage.Item1.Id,
                        MissionResourceId = missionResource.Id
                    });
                }
            }
            else
            {
                await this.resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionId = missionResource.MissionId,
                    MissionResourceId = missionResource.Id
                });
            }

            // Keeps one leading resource for each organogram area and mission status: the first
            // other mission resource in the same mission and area that has the same status and is
            // flagged as leading loses the flag.
            if (data.IsOrganogramAreaLeadingResource && data.MissionStatus is ResourceMissionStatusEnum.Mission or ResourceMissionStatusEnum.Mission)
            {
                var existingOrganogramAreaLeadingResource = this.missionResourceRepository.GetMany(a => a.MissionId == missionId
                                                                                                     && a.Id != data.Id && a.OrganogramAreaId == missionResourceEntity.OrganogramAreaId)
                    .FirstOrDefault(a =>
                        a.ResourceMissionStatusEnum == data.MissionStatus && a.IsOrganogramAreaLeadingResource);
                if (existingOrganogramAreaLeadingResource != null)
                {
                    existingOrganogramAreaLeadingResource.IsOrganogramAreaLeadingResource = false;
                    await this.missionResourceRepository.UpdateAsync(existingOrganogramAreaLeadingResource);
                }
            }

            // A successful edit returns only dispatch notes; Result is left at its default value.
            return new EditResourceResultContract
            {
                DispatchNotesData = await this.dispatchNoteSubservice.GetDispatchNotesData(new[] { missionResource.Id })
            };
        }
        catch (Exception exception)
        {
            this.logger.Error(exception);
        }
        finally
        {
            // Runs on every exit path, so the request container gets an entry for the mission even
            // after a failed edit.
            this.messageReceiversAndSendersRequestContainer.TryAdd(missionId, new AvailableMessageReceiversAndSendersRequestDto(missionId, await this.userSessionManager.GetCurrentSiteIdAuthorized()));
        }

        // Reached only after an exception was logged in the catch block.
        return new EditResourceResultContract { Result = ResourceAddEditResultEnum.MissionCannotBeChangedBecauseClosed };
    }

    /// <summary>
    /// Turns an organogram area entity into its standard item contract and publishes it to other
    /// sites as a created area, with the entity's own creation date and site.
    /// </summary>
    private async Task PublishOrganogramAreaAsync(OrganogramArea entity, Guid missionId)
    {
        var updateEntity = AddEditOrganogramStandardItemContract.FromEntity(entity);
        await this.organogramSynchronizationSubservice.PublishCreateOrganogramAreaEvent(
            updateEntity, updateEntity.Id.Value, missionId, entity.DateCreated, entity.SiteId);
    }

    /// <summary>
    /// Finds the mission that an organogram area belongs to and moves the given mission resource
    /// there in memory when it differs. Areas of mission type point through
    /// MissionAsOrganogramArea, all others through MissionId. The flag is true only when a move
    /// happened into an area of mission type. A null or unknown area id leaves the entity untouched
    /// and returns false.
    /// </summary>
    private async Task<(MissionResource, bool)> CheckAssignMissionResourceToNewMission(Guid? organogramAreaId, MissionResource missionResourceEntity)
    {
        var newOrganogramAreaMission = await this.organogramAreaRepository.GetMany(q => q.Id == organogramAreaId)
            .Include(q => q.MissionAsOrganogramArea)
            .Include(q => q.Mission).FirstOrDefaultAsync();

        Guid? targetMissionId = null;
        bool shouldNotAssignMissionAreaAsOrganogram = false;
        if (newOrganogramAreaMission != null)
        {
            // For an area of mission type the target is the mission that the area stands for, not
            // the mission that owns the area.
            targetMissionId = newOrganogramAreaMission.Type is OrganogramAreaTypeEnum.Mission
                ? newOrganogramAreaMission.MissionAsOrganogramAreaId
                : newOrganogramAreaMission.MissionId;
        }

        // Nothing is moved when the area has no mission or the resource is already in the target
        // mission.
        if (targetMissionId != null && missionResourceEntity.MissionId != targetMissionId.Value)
        {
            var targetMission = newOrganogramAreaMission.Type is OrganogramAreaTypeEnum.Mission
                ? newOrganogramAreaMission.MissionAsOrganogramArea
                : newOrganogramAreaMission.Mission;
            missionResourceEntity.MissionId = targetMissionId.Value;
            missionResourceEntity.Mission = targetMission;

            // Example: a resource in mission M1 placed in an area of mission type that stands for
            // M2 ends up with MissionId M2 and the flag true; placed in an ordinary area of M2, it
            // moves to M2 with the flag false.
            shouldNotAssignMissionAreaAsOrganogram = newOrganogramAreaMission.Type is OrganogramAreaTypeEnum.Mission;
        }

        return (missionResourceEntity, shouldNotAssignMissionAreaAsOrganogram);
    }

    /// <summary>
    /// Runs the move check on a new MissionResource that exists only in memory, then writes the
    /// outcome back into the add input and returns the move flag.
    /// </summary>
    private async Task<bool> CheckAssignMissionResourceToNewMission(AddResourceInputContract missionResourceContract, Guid missionId)
    {
        // A mission resource added from organograms should be added to its target organogram area
        // Also the resource should be added in the target organogram area mission
        var missionResourceEntity = new MissionResource()
        {
            MissionId = missionId,
        };

        var movingResult = await this.CheckAssignMissionResourceToNewMission(missionResourceContract.OrganogramArea, missionResourceEntity);

        // ChildMissionTobeAddedTo always receives the resolved mission id, which is the requested
        // mission itself when no move happened.
        missionResourceContract.ChildMissionTobeAddedTo = movingResult.Item1.MissionId;
        // After a move the organogram area is cleared from the input; otherwise it is kept.
        missionResourceContract.OrganogramArea = movingResult.Item1.MissionId == missionId ? missionResourceContract.OrganogramArea : null;

        return movingResult.Item2;
    }

    /// <summary>
    /// Merges the edit input's devices into the entity's device collection by MonitoringId and
    /// returns the same entity. A null or empty device list leaves the stored devices unchanged.
    /// </summary>
    private MissionResource UpdateMissionResourceDevices(EditResourceInputContract data, MissionResource missionResourceEntity, DateTime modified)
    {
        // Because an empty list skips the merge, an edit cannot remove all devices through this
        // method.
        if (data.Devices != null && data.Devices.Any())
        {
            missionResourceEntity.MissionResourceDevices ??= new List<MissionResourceDevice>();

            // The snapshot is taken before new devices are added, so devices created in this call
            // are never in the removal list below.
            var existingDevices = missionResourceEntity.MissionResourceDevices.ToList();
            var updatedMonitoringIds = new HashSet<string>();

            // Entries without a MonitoringId are skipped; if an existing device is matched only by
            // such entries, it ends up removed.
            foreach (var device in data.Devices.Where(x => !string.IsNullOrEmpty(x.MonitoringId)))
            {
                var existingDevice = existingDevices.FirstOrDefault(d => d.MonitoringId == device.MonitoringId);

                // The input contract is also stamped with the mission resource id, which changes
                // the caller's data.
                device.MissionResourceId = missionResourceEntity.Id;

                if (existingDevice != null)
                {
                    existingDevice.OPTA = device.OPTA;
                    existingDevice.DateModified = modified;
                    existingDevice.DateUpdatedInDatabase = modified;
                    updatedMonitoringIds.Add(existingDevice.MonitoringId);
                }
                else
                {
                    var newDevice = new MissionResourceDevice
                    {
                        MonitoringId = device.MonitoringId,
                        OPTA = device.OPTA,
                        DateCreated = modified,
                        DateModified = modified,
                        DateInsertedInDatabase = modified,
                        DateUpdatedInDatabase = modified,
                        MissionResourceId = missionResourceEntity.Id
                    };

                    missionResourceEntity.MissionResourceDevices.Add(newDevice);
                    updatedMonitoringIds.Add(newDevice.MonitoringId);
                }
            }

            // Example: stored devices A and B with input A and C gives A updated with the new OPTA
            // and dates, C added, and B removed from the collection.
            var devicesToRemove = existingDevices
                .Where(d => !updatedMonitoringIds.Contains(d.MonitoringId))
                .ToList();

            foreach (var device in devicesToRemove)
            {
                missionResourceEntity.MissionResourceDevices.Remove(device);
            }
        }

        return missionResourceEntity;
    }

    /// <summary>
    /// Drops seconds and sub-seconds. The result has DateTimeKind.Unspecified, which DateTime
    /// comparison ignores.
    /// </summary>
    private DateTime TruncateToMinute(DateTime dt)
    {
        return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
    }

    /// <summary>
    /// Applies an FMS status and its timestamp to the mission resource's in-mission status and to
    /// the matching timestamp field. Nothing changes when either value is missing, when the status
    /// equals the current in-mission status, or when the timestamp is earlier than the alarm date.
    /// </summary>
    private static void SetMissionResourceFmsTimeStamps(FMSResourceStatusEnum? fmsStatus, DateTime? statusTimestamp,
        MissionResource missionResourceEntity)
    {
        if (fmsStatus == null || statusTimestamp == null)
        {
            return;
        }

        // A repeated status keeps the first timestamp recorded for it.
        if (fmsStatus == missionResourceEntity.InMissionFMSStatusEnum)
        {
            return;
        }

        if (missionResourceEntity.AlarmDate != null && statusTimestamp < missionResourceEntity.AlarmDate)
        {
            // Ignore earlier timestamps than the current alarm date of the mission resource
            return;
        }

        missionResourceEntity.InMissionFMSStatusEnum = fmsStatus;

        // Status2 sets the station time, Status3 the march time, Status4 the arrival time and
        // Status1 the finished time. Any other status changes only the in-mission status and sets
        // no timestamp.
        switch (fmsStatus)
        {
            case FMSResourceStatusEnum.Status2:
                missionResourceEntity.FMSStatusStation = statusTimestamp;
                break;
            case FMSResourceStatusEnum.Status3:
                missionResourceEntity.FMSStatusMarch = statusTimestamp;
                break;
            case FMSResourceStatusEnum.Status4:
                missionResourceEntity.FMSStatusArrived = statusTimestamp;
                break;
            case FMSResourceStatusEnum.Status1:
                missionResourceEntity.FMSStatusFinished = statusTimestamp;
                break;
        }
    }

    /// <summary>
    /// Clears the leading flag on the other mission resources of the same mission, organogram area
    /// and mission status when this resource becomes the leading one. It does nothing unless the
    /// status is Mission and the input is marked leading, or when the stored entity already had the
    /// same flag and area.
    /// </summary>
    private async Task ResetOrganogramAreaLeading(Guid missionId, ResourceContract data, MissionResource missionResourceEntity)
    {
        if (data.MissionStatus is not (ResourceMissionStatusEnum.Mission or ResourceMissionStatusEnum.Mission)
            || !data.IsOrganogramAreaLeadingResource
            || missionResourceEntity != null && missionResourceEntity.IsOrganogramAreaLeadingResource == data.IsOrganogramAreaLeadingResource && missionResourceEntity.OrganogramAreaId == data.OrganogramArea)
        {
            return;
        }

        // The query does not filter on the leading flag, so every matching row gets its flag
        // written as false.
        var existingOrganogramAreaLeadingResources = await this.missionResourceRepository.GetMany(
                a => a.MissionId == missionId && a.ResourceMissionStatusEnum == data.MissionStatus &&
                     a.Id != data.Id && a.OrganogramAreaId == data.OrganogramArea)
            .ToListAsync().ConfigureAwait(false);

        foreach (var missionResource in existingOrganogramAreaLeadingResources)
        {
            missionResource.IsOrganogramAreaLeadingResource = false;
            // Only the IsOrganogramAreaLeadingResource column is written for each row.
            await this.missionResourceRepository.UpdateSinglePropertyAsync(missionResource,
                r => r.IsOrganogramAreaLeadingResource);
        }
    }

    /// <summary>
    /// Removes a mission resource by setting delete dates, frees its device assignments and marker,
    /// soft-deletes linked mission equipment, and then notifies clients and other sites. A resource
    /// placed in an organogram area is refused unless forceDelete is set. Permission is checked
    /// unless ignorePermissions is set.
    /// </summary>
    public async Task<OperationResultContract> Delete(Guid missionResourceId, bool forceDelete = false,
        DateTime? dateDeleted = null, bool ignorePermissions = false)
    {
        // The scope opens before the read; the early return below disposes it without a commit.
        using var scope = this.dataContextProvider.CreateTransactionScope();
        var missionResource = await this.missionResourceRepository.GetSingleByIdAsync(missionResourceId, "Resource", "Mission", "Mission.MissionAsOrganogramArea");

        if (!ignorePermissions)
        {
            // The delete permission is checked for the resource's service type, which needs the
            // Resource navigation loaded above.
            await this.resourcePermissionService.CheckPermissions(missionResource.Resource.ServiceType,
                EResourceManagementRights.Delete);
        }

        var deleteDate = dateDeleted ?? DateTime.UtcNow;
        var organogramAreaId = missionResource.OrganogramAreaId;
        // The area id is kept in a local before being cleared, so the organogram notification
        // after the commit still knows which area changed.
        if (organogramAreaId != null)
        {
            // Without forceDelete the call fails with a translation key and nothing is written.
            if (!forceDelete)
            {
                return new OperationResultContract(false,
                    "MissionResource_CannotDelete_DueToExistInOrganogramArea");
            }

            missionResource.OrganogramAreaId = null;
        }

        // A grouping resource is removed together with its members by the group service, and the
        // group's device assignment is cleared; single resources are handled one by one below.
        if (missionResource.IsGroupingResource)
        {
            await this.resourceGroupService.DeleteGroupWithMembers(missionResource, deleteDate);
            await this.resourceDeviceModificationService.ClearGroupingAssign(missionResource.ResourceId, deleteDate);
        }
        else
        {
            await this.resourceDeviceModificationService.ClearSingleMissionResourceAssign(
                missionResource.ResourceId, deleteDate);
            await this.missionResourceMarkerSubservice.DeleteMarkerAsync(missionResource);
            missionResource.DeleteDate = DateTime.UtcNow;
            await this.missionResourceRepository.UpdateAsync(missionResource);
        }

        // Clients of the mission resource's own mission are told first, with its department
        // station and mission status.
        await this.resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
        {
            ActionType = ActionTypeEnum.Delete,
            MissionId = missionResource.MissionId,
            MissionResourceId = missionResource.Id,
            DepartmentStationId = missionResource.Mission?.MainDepartmentStationId,
            ResourceMissionStatus = missionResource.ResourceMissionStatusEnum
        });

        // A mission with a parent mission also gets the same delete notice sent for the parent.
        if (missionResource.Mission?.ParentMissionId != null)
        {
            await this.resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
            {
                ActionType = ActionTypeEnum.Delete,
                MissionId = missionResource.Mission.ParentMissionId.Value,
                DepartmentStationId = missionResource.Mission.MainDepartmentStationId,
                ResourceMissionStatus = missionResource.ResourceMissionStatusEnum,
                MissionResourceId = missionResource.Id
            });
        }

        // Every mission equipment row linked to this mission resource is soft-deleted with the
        // current UTC time, not with deleteDate.
        var missionEquipments = await this.missionEquipmentRepository.GetAll()
            .Where(q => q.MissionEquipmentResources.Any(p => p.MissionResourceId == missionResource.Id))
            .ToListAsync();
        if (missionEquipments.Any())
        {
            foreach (var q in missionEquipments)
            {
                q.DeleteDate = DateTime.UtcNow;
                await this.missionEquipmentRepository.UpdateAsync(q);
            }
        }

        // The organogram notifications and synchronization events below follow the commit.
        await scope.CommitAsync();

        // The organogram area the resource was removed from is reported as updated.
        if (organogramAreaId != null)
        {
            await this.missionOrganogramClientNotifier.OrganogramChanged(new MissionOrganogramChangedEvent
            {
                ActionType = ActionTypeEnum.Update,
                OrganogramAreaId = (Guid)organogramAreaId,
                MissionId = missionResource.MissionId,
            });
        }

        // When the mission is itself shown as an organogram area in another mission, that area is
        // reported as added so its view is refreshed.
        if (missionResource.Mission.MissionAsOrganogramArea != null)
        {
            await this.missionOrganogramClientNotifier.OrganogramChanged(new MissionOrganogramChangedEvent
            {
                ActionType = ActionTypeEnum.Add,
                OrganogramAreaId = missionResource.Mission.MissionAsOrganogramArea.Id,
                MissionId = (Guid)missionResource.Mission.MissionAsOrganogramArea.MissionId
            });
        }

        // Other sites get the delete for the resource's mission with the resolved delete date.
        await this.resourceSynchronizationSubservice.PublishDeleteMissionResourceEvent(missionResourceId,
            missionResource.MissionId, missionResource.SiteId, deleteDate);

        // A second delete event goes to the mission that holds this mission as an organogram area.
        if (missionResource.Mission?.MissionAsOrganogramArea != null)
        {
            await this.resourceSynchronizationSubservice.PublishDeleteMissionResourceEvent(missionResourceId,
                (Guid)missionResource.Mission.MissionAsOrganogramArea.MissionId, missionResource.SiteId,
                deleteDate);
        }

        // Queued only on a completed delete; the early return above skips it.
        this.messageReceiversAndSendersRequestContainer.TryAdd(missionResource.MissionId, new AvailableMessageReceiversAndSendersRequestDto(missionResource.MissionId, await this.userSessionManager.GetCurrentSiteIdAuthorized()));

        return new OperationResultContract();
    }

    /// <summary>
    /// Success only when every requested resource was added. For example, 3 requested and 3 added
    /// gives Success, 3 requested and 2 added gives FailedDueToExistingResourceId, and nothing
    /// added gives the same failure.
    /// </summary>
    private ResourceAddEditResultEnum GetAddResult(List<AddResourceInputContract> succesfullyAddedResources,
        AddResourcesContract addResourceContract)
    {
        if (!succesfullyAddedResources.Any())
        {
            return ResourceAddEditResultEnum.FailedDueToExistingResourceId;
        }

        if (succesfullyAddedResources.Count != addResourceContract.Resources.Count)
        {
            return ResourceAddEditResultEnum.FailedDueToExistingResourceId;
        }

        return ResourceAddEditResultEnum.Success;
    }

    /// <summary>
    /// A resource id listed more than once in the request is reported as already used, so none of
    /// its entries is added. Null when every id in the list is unique.
    /// </summary>
    private CheckResourceIdUniquenessInMissionResult ResourceIdUniquenessInList(List<AddResourceInputContract> resources)
    {
        // Entries without an id are not grouped. For ids [A, A, B, null] the result lists only A.
        var repeatedResources = resources.Where(r => r.Id != null)
            .GroupBy(r => r.Id.Value)
            .Where(g => g.Count() > 1)
            .Select(g => new CheckResourceIdUniquenessInMissionResult.ResourceAlreadyUsedInMission { ResourceId = g.Key })
            .ToList();

        return repeatedResources.Any()
            ? new CheckResourceIdUniquenessInMissionResult { ResourcesAlreadyUsedInMission = repeatedResources }
            : null;
    }

    /// <summary>
    /// Resources can be added only while the mission exists and is not closed.
    /// </summary>
    private async Task<bool> CanAddMissionResource(Guid missionId)
    {
        var mission = await this.missionRepository.GetSingleByIdAsync(missionId);
        return mission != null && !mission.IsLocked;
    }

    /// <summary>
    /// Adds the resource again to the mission the mission resource was moved to, and returns the
    /// mission resource created there.
    /// </summary>
    private async Task<MissionResource> CreateOrCopyResourceToNewOnFlightMission(MissionResource missionResourceEntity, AddResourceInputContract addResourceInput, bool isFromAPI)
    {
        (_, MissionResource copiedMissionResource) = await this.AddResource(missionResourceEntity.MissionId, addResourceInput, null, isFromAPI);
        // The uniqueness result passed above is null, so StoreMembersOfGroupingResource processes
        // every group member without the already-used check.
        return copiedMissionResource;
    }

    /// <summary>
    /// The device queries below pass their arguments straight to the device reading subservice and
    /// return its task unchanged.
    /// </summary>
    public Task<ResourceDeviceUsagesContract> GetDeviceUsagesByMonitoringId(Guid missionId, string monitoringId, Guid? excludeId)
    {
        return this.resourceDeviceReadingSubservice.GetDeviceUsagesByMonitoringId(missionId, monitoringId, excludeId);
    }

    public Task<bool> IsOptaAlreadyUsed(string opta, Guid? missionId, Guid? excludeResourceId)
    {
        return this.resourceDeviceReadingSubservice.IsOptaAlreadyUsed(opta, missionId, excludeResourceId);
    }

    public Task<List<ResourceDeviceContract>> GetDevicesByResourceId(Guid resourceId)
    {
        return this.resourceDeviceReadingSubservice.GetDevicesByResourceId(resourceId);
    }

    public Task<List<ResourceDeviceContract>> GetDevicesByResourceGroupTemplateId(Guid resourceGroupTemplateId)
    {
        return this.resourceDeviceReadingSubservice.GetDevicesByResourceGroupTemplateId(resourceGroupTemplateId);
    }

    /// <summary>
    /// Builds a table of mission resource counts with resource type names as columns and mission
    /// statuses as rows. Input comes either from the organogram resources supplied in the search or
    /// from the mission and its direct child missions.
    /// </summary>
    public async Task<GetResourceSummaryListContract> GetSummary(GetResourceSummarySearchContract searchContract)
    {
        // Every value of the status enum gets a row, even with all counts at zero, and Finished is
        // left out when the search asks for it.
        var missionResourcesStatuses = Enum.GetValues(typeof(ResourceMissionStatusEnum))
            .Cast<ResourceMissionStatusEnum>().Where(a => !searchContract.ExcludeFinnished || a != ResourceMissionStatusEnum.Finished)
            .Select(a => new ResourceMissionStatusResourceContract(a)).ToList();
        IEnumerable<GroupedMissionResourceContract> resources;
        // Resources supplied by the caller are used as given, with no service type or deletion
        // filter.
        if (searchContract.OrganogramResources != null)
        {
            resources = searchContract.OrganogramResources;
        }
        else
        {
            // Only direct children are added; missions below them are not included.
            var childMissionIds = await this.missionRepository.GetMany(q => q.Id == searchContract.MissionId)
                .SelectMany(q => q.ChildMissions.Select(cm => cm.Id)).ToListAsync();
            // ServiceType All means no service type filter. Resources without a resource type and
            // deleted mission resources are left out.
            resources = await this.missionResourceRepository.GetMany(mr =>
                (mr.MissionId == searchContract.MissionId || childMissionIds.Contains(mr.MissionId))
                && (searchContract.ServiceType == ResourceServicesEnum.All || mr.Resource.ServiceType == searchContract.ServiceType)
                && mr.Resource.ResourceType != null && mr.DeleteDate == null).Select(s => new GroupedMissionResourceContract
                {
                    TypeName = s.Resource.ResourceType.Type,
                    ResourceMissionStatusEnum = s.ResourceMissionStatusEnum,
                    ServiceType = s.Resource.ServiceType
                }).ToListAsync();
        }

        // Grouping by type name, ordered by name, fixes the column order that both
        // ResourceTypeNames and every row's counts follow.
        var groupedResourceTypes = resources.GroupBy(x => x.TypeName)
            .OrderBy(g => g.Key).ToDictionary(g => g.Key, g => g.ToList());

        return new GetResourceSummaryListContract
        {
            ResourceTypeNames = groupedResourceTypes.Select(gr => gr.Key).ToList(),
            ResourceSummaryList = missionResourcesStatuses.Select(missionResource =>
                new GetResourceSummaryContract
                {
                    ResourceMissionStatus = missionResource,
                    ResourceTypesValues = groupedResourceTypes.Select(grt => grt.Value.Count(rm => rm.ResourceMissionStatusEnum == missionResource.Value)).ToList()
                }).ToList()
        };
    }

    public async Task<List<GetResourcesFMSContract>> GetResourcesFMS(GetResourcesFMSSearchContract contract)
    {
        return await this.resourceFmsSubservice.GetResourcesFMS(contract);
    }

    public async Task<List<ResourceFmsHistoryContract>> GetMissionResourceFMSHistory(Guid missionResourceId)
    {
        return await this.resourceFmsSubservice.GetMissionResourceFMSHistory(missionResourceId);
    }

    /// <summary>
    /// Returns the mission resource produced by the FMS subservice, which also handles the
    /// ignorePermissions flag.
    /// </summary>
    public async Task<MissionResource> ChangeFMSStatus(ChangeResourcesFMSContract contract, bool ignorePermissions = false)
    {
        var resource = await this.resourceFmsSubservice.ChangeFMSStatus(contract, ignorePermissions);
        return resource;
    }

    /// <summary>
    /// Only the Saved result counts as success; any other update result gives false.
    /// </summary>
    public async Task<bool> ChangeGPSPosition(ChangeGPSPositionContract contract)
    {
        if (await this.resourceGpsPositionSubservice.ChangeGPSPosition(contract, ResourceDataSourceEnum.Device) == ResourceUpdateResultEnum.Saved)
        {
            return true;
        }

        return false;
    }

    public async Task<ChangeGPSPositionContract> GetGPSPosition(GetGPSPositionContract contract)
    {
        return await this.resourceGpsPositionSubservice.GetGPSPosition(contract);
    }

    public async Task<ResetMissionTimeResourceContract> ResetMissionTime(Guid missionResourceId,
        DateTime? dateModified = null)
    {
        return await this.resourceMissionActivitySubservice.ResetMissionTime(missionResourceId);
    }

    /// <summary>
    /// Distinct service types, so permission is checked once for each type in the request.
    /// </summary>
    private IEnumerable<ResourceServicesEnum> GetInvolvedServiceTypes(List<AddResourceInputContract> resources)
    {
        return resources.Select(x => x.ServiceType).Distinct();
    }

    /// <summary>
    /// Applies a mission-resource-created event from another site, using the ids and dates carried
    /// in the event so that both sites hold the same keys. The resource row is reused when it
    /// exists and otherwise created. The mission resource is created only if no row with the
    /// event's id exists yet, so a repeated event does not add a second row. Returns nulls when the
    /// mission is unknown.
    /// </summary>
    public async Task<(Resource, MissionResource)> AddResourceFromEvent(
        Guid missionId,
        AddMissionResourceSynchronizationContract addMissionResourceSynchronizationContract
    )
    {
        // MissionAsOrganogramArea is loaded because the final organogram notification reads it.
        var mission = this.missionRepository.GetFirstOrDefault(m => m.Id == missionId,
            "MissionAsOrganogramArea");

        if (mission == null)
        {
            this.logger.Info(
                $"Mission Resource {addMissionResourceSynchronizationContract.ResourceContract.Name} Cannot be Added, Mission {missionId} Not Exsist");
            return (null, null);
        }

        // The mission counts as training or simulation when its type, category or ELS type is in
        // the helper's ignore sets; this decides at the end whether other missions are updated.
        var isTrainingOrSimulation = (MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mission.MissionType)
                                      || MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mission.MissionCategory))
                                     || MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mission.ElsMissionType);

        var resource = addMissionResourceSynchronizationContract.ResourceContract;
        Guid? resourceId = addMissionResourceSynchronizationContract.Resource.Id;
        var created = addMissionResourceSynchronizationContract.MissionResource.DateCreated;

        Resource resourceEntity = null;
        // A resource id with no stored row is handled like a missing id, so the resource is
        // created under the id from the event.
        if (resourceId != null)
        {
            resourceEntity = await this.resourceRepository.GetSingleOrDefaultAsync(a => a.Id == resourceId.Value);
        }

        // For grouping resources the nominal crew is taken from GetMembersOrSelfNominalCrewSize; a
        // null crew size leaves the contract's values on the entity.
        if (resourceId == null || resourceEntity == null)
        {
            resourceEntity = resource.GetResource();
            var resourceNominalCrewSize = resource.IsGroupingResource ? resource.GetMembersOrSelfNominalCrewSize() : null;
            if (resourceNominalCrewSize != null)
            {
                resourceEntity.NominalGroupLeaderCount = resourceNominalCrewSize.GroupLeaderCount;
                resourceEntity.NominalResourceLeaderCount = resourceNominalCrewSize.ResourceLeaderCount;
                resourceEntity.NominalStaffCount = resourceNominalCrewSize.StaffCount;
                resourceEntity.NominalScbaCount = resourceNominalCrewSize.SCBACount;
            }

            // The new resource keeps the sender's id and creation date. IsSingleMissionResource is
            // written twice, and the second value, the inverse of IsGroupingResource, is the one
            // kept.
            resourceEntity.Id = addMissionResourceSynchronizationContract.Resource.Id;
            resourceEntity.IsActive = true;
            resourceEntity.IsSingleMissionResource = addMissionResourceSynchronizationContract.ResourceContract.IsSingleMissionResource;
            resourceEntity.DateCreated = created;
            resourceEntity.IsSingleMissionResource = !resource.IsGroupingResource;
            resourceEntity.FMSStatusDate = resource.FMSStatusTimestamp;

            resourceEntity.SetMapPosition(resource.GetGeoLocation(), ResourceDataSourceEnum.Device, resource.MapPositionTimestamp ?? DateTime.UtcNow);

            // AddAsync returns the key that is used as resourceId for the mission resource and the
            // group members below.
            resourceId = await this.resourceRepository.AddAsync(resourceEntity);
        }
        else
        {
            // An existing resource gets the event's position and, for groups, the nominal crew;
            // UpdateAsync is called only when the event carries an FMS status.
            resourceEntity = await this.resourceRepository.GetSingleByIdAsync((Guid)resourceId);

            resourceEntity.SetMapPosition(resource.GetGeoLocation(), ResourceDataSourceEnum.Device, resource.MapPositionTimestamp ?? DateTime.UtcNow);
            var resourceNominalCrewSize = resource.IsGroupingResource ? resource.GetMembersOrSelfNominalCrewSize() : null;
            if (resourceNominalCrewSize != null)
            {
                resourceEntity.NominalGroupLeaderCount = resourceNominalCrewSize.GroupLeaderCount;
                resourceEntity.NominalResourceLeaderCount = resourceNominalCrewSize.ResourceLeaderCount;
                resourceEntity.NominalStaffCount = resourceNominalCrewSize.StaffCount;
                resourceEntity.NominalScbaCount = resourceNominalCrewSize.SCBACount;
            }

            // The FMS source defaults to Device and the timestamp to the current UTC time when the
            // event leaves them out.
            if (resource.FMSStatus != null)
            {
                var source = resource.ResourceFMSDataSource ?? ResourceDataSourceEnum.Device;
                var fmsStatusTimestamp = resource.FMSStatusTimestamp ?? DateTime.UtcNow;
                resourceEntity.FMSStatusEnum = (FMSResourceStatusEnum)resource.FMSStatus;
                resourceEntity.FMSStatusSource = source;
                resourceEntity.FMSStatusDate = fmsStatusTimestamp;

                await this.resourceRepository.UpdateAsync(resourceEntity);
            }
        }

        // Personnel with extended properties and the mission are loaded, because UpdatePersonnel
        // and the department station notification read them.
        var addedMissionResource = await this.missionResourceRepository.GetFirstOrDefaultAsync(
            a => a.Id == addMissionResourceSynchronizationContract.MissionResource.Id, "MissionResourcePersonnel.ExtendedProperties.Property", "Mission");

        // The event's devices are copied onto the contract before the mission resource is built,
        // so AddMissionResource creates them.
        if (addedMissionResource == null)
        {
            resource.Devices = addMissionResourceSynchronizationContract.ResourceContract.Devices;
            addedMissionResource = await this.AddMissionResource(
                missionId,
                resource,
                (Guid)resourceId,
                resource.GroupingMissionResourceId,
                created,
                addMissionResourceSynchronizationContract.MissionResource.Id,
                addMissionResourceSynchronizationContract.MissionResource.DeleteDate
            );
        }

        // Personnel is updated whether the mission resource was just created or already existed.
        await this.resourcePersonnelSubservice.UpdatePersonnel(addedMissionResource, resource.Personnel, created);

        // Group members are stored without an already-used check, and staff is then assigned from
        // the member mission resources to the group.
        if (resource.IsGroupingResource && !resource.Members.IsNullOrEmpty())
        {
            var missionResourcesMemberList = await this.StoreMembersOfGroupingResource(
                missionId,
                resource,
                (Guid)resourceId,
                addedMissionResource.Id,
                created,
                null);

            await this.resourceGroupService.AssignStaffToMissionResourceGroup(missionResourcesMemberList, addedMissionResource, created);
        }

        // The activity update starts from no previous mission or working status, as for a new
        // mission resource.
        await this.resourceMissionActivitySubservice.UpdateResourceMissionActivity(
            new CheckResourceMissionActivityContract
            {
                MissionResourceId = addedMissionResource.Id,
                MissionId = missionId,
                PreviousMissionStatus = null,
                CurrentMissionStatus = resource.MissionStatus,
                PreviousWorkingStatus = null,
                CurrentWorkingStatus = resource.WorkingStatus,
            }, addedMissionResource);

        await this.missionResourceRepository.UpdateAsync(addedMissionResource);

        // Runs only for a contract with a resource id and only outside training or simulation
        // missions.
        if (resource.Id != null && !isTrainingOrSimulation)
        {
            await this.resourceStatusService.MoveMissionResourceToFinishedInOtherMissions(missionId, false, resource.WorkingStatus, null, (Guid)resource.Id, resource.ResourceGroupTemplateId, false);
        }

        // Queued before the notifications, with the site of the current authorized session.
        this.messageReceiversAndSendersRequestContainer.TryAdd(missionId, new AvailableMessageReceiversAndSendersRequestDto(missionId, await this.userSessionManager.GetCurrentSiteIdAuthorized()));

        await this.resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
        {
            ActionType = ActionTypeEnum.Add,
            MissionId = missionId,
            DepartmentStationId = addedMissionResource?.Mission?.MainDepartmentStationId,
            ResourceMissionStatus = resource.MissionStatus,
            MissionResourceId = resource.Id.GetValueOrDefault()
        });
        // The organogram area named in the event is reported as updated in this mission.
        if (resource.OrganogramArea.HasValue)
        {
            await this.missionOrganogramClientNotifier.OrganogramChanged(new MissionOrganogramChangedEvent
            {
                ActionType = ActionTypeEnum.Update,
                OrganogramAreaId = resource.OrganogramArea.Value,
                MissionId = missionId,
            });
        }

        // When the mission is shown as an area in another mission, that mission is told that an
        // area was added.
        if (mission.MissionAsOrganogramArea != null)
        {
            await this.missionOrganogramClientNotifier.OrganogramChanged(new MissionOrganogramChangedEvent
            {
                ActionType = ActionTypeEnum.Add,
                MissionId = mission.MissionAsOrganogramArea.MissionId.Value
            });
        }

        return (resourceEntity, addedMissionResource);
    }

    /// <summary>
    /// Creates or updates the mission resources of a grouping resource's members and returns them
    /// in member order. Each member takes the group's working and mission status. The group service
    /// may upsert the member; when it returns null, a new mission resource is created and the
    /// member's resource devices are copied onto it. The member contracts are updated in place with
    /// their mission resource ids.
    /// </summary>
    private async Task<List<MissionResource>> StoreMembersOfGroupingResource(
        Guid missionId,
        AddResourceInputContract resource,
        Guid groupingResourceId,
        Guid groupingMissionResourceId,
        DateTime created,
        CheckResourceIdUniquenessInMissionResult? checkResourceIdUniquenessInMissionResult
    )
    {
        var missionResourcesMemberList = new List<MissionResource>();

        foreach (var member in resource.Members)
        {
            // A null uniqueness result treats every member as unused.
            if (checkResourceIdUniquenessInMissionResult?.IsAlreadyUsed(member.Id) ?? false)
            {
                var groupMemberAlreadyExistingInMission =
                    checkResourceIdUniquenessInMissionResult.ResourcesAlreadyUsedInMission.FirstOrDefault(x =>
                        x.ResourceId == member.Id);
                // A used member is skipped unless the existing entry is a non-grouping resource
                // that is in no group yet; a missing entry is skipped too. Example: a member
                // already standing alone in the mission is taken into this group under its
                // existing mission resource id, while one already in another group is left out.
                if (groupMemberAlreadyExistingInMission is not { IsGroupingResource: false } ||
                    groupMemberAlreadyExistingInMission.GroupingMissionResourceId != null)
                {
                    continue;
                }

                member.MissionResourceId = groupMemberAlreadyExistingInMission.MissionResourceId;
            }

            // Members always take the group's statuses, whatever status they came with.
            member.WorkingStatus = resource.WorkingStatus;
            member.MissionStatus = resource.MissionStatus;

            // The group service gets the first chance to create or update the member's mission
            // resource.
            var missionResource = await this.resourceGroupService.UpsertGroupMemberMissionResource(
                member,
                groupingResourceId,
                groupingMissionResourceId, created);

            // member.Id must be set here; casting a null Guid? throws InvalidOperationException. A
            // null MissionResourceId lets AddMissionResource generate a new id.
            if (missionResource == null)
            {
                missionResource = await this.AddMissionResource(
                    missionId,
                    member,
                    (Guid)member.Id,
                    groupingMissionResourceId,
                    created,
                    member.MissionResourceId);
                await this.CopyResourceDevicesToMissionResource((Guid)member.Id, missionResource.Id);
            }

            var newMissionResourceMember = missionResource;

            // An id already set on the member, for example one taken from the already-used entry,
            // is kept.
            if (!member.MissionResourceId.HasValue)
            {
                member.MissionResourceId = newMissionResourceMember.Id;
            }

            missionResourcesMemberList.Add(newMissionResourceMember);
        }

        return missionResourcesMemberList;
    }

    /// <summary>
    /// Copies the devices stored on a resource to a mission resource with connection type
    /// ResourceId. With no devices nothing is called.
    /// </summary>
    private async Task CopyResourceDevicesToMissionResource(Guid resourceId, Guid missionResourceId)
    {
        var devices = await this.resourceDeviceReadingSubservice.GetDevicesByResourceId(resourceId);
        if (devices == null || !devices.Any())
        {
            return;
        }

        await this.resourceDeviceModificationService.UpsertMissionResourceDevices(missionResourceId, devices.Select(x => new MissionResourceDeviceContract
        {
            MonitoringId = x.MonitoringId,
            OPTA = x.OPTA,
            ConnectionType = ResourceDeviceConnectionType.ResourceId
        }).ToList());
    }

    /// <summary>
    /// Only when the input has neither a resource type nor a symbol, the first base symbol of the
    /// category mapped from the service type is assigned; with no such symbol the input's symbol
    /// stays null.
    /// </summary>
    private async Task SetSymbol(SaveResourceInputContract resource)
    {
        if (resource.ResourceType == null && resource.Symbol == null)
        {
            var symbolCategory = SymbolCategoryMapHelper.GetSymbolCategory(resource.ServiceType);
            resource.Symbol = (await this.symbolRepository.GetFirstOrDefaultAsync(s =>
                s.IsResourceBaseSymbol && s.SymbolCategoryEnum == symbolCategory))?.Id;
        }
    }

    /// <summary>
    /// Creates or updates the Resource row for the input and then adds its MissionResource to the
    /// mission, with personnel, group members, crew and activity. Returns both entities. isFromAPI
    /// controls whether an existing resource is overwritten from the input and whether the input's
    /// nominal crew is used as given. A resource type that does not match the service type throws a
    /// validation exception before anything is written for the resource.
    /// </summary>
    public async Task<(Resource, MissionResource)> AddResource(Guid missionId,
        AddResourceInputContract resource, CheckResourceIdUniquenessInMissionResult? checkResourceIdUniquenessInMissionResult, bool isFromAPI)
    {
        Guid? resourceId = resource.Id;

        // A simulation date replaces the current time for every creation date set in this method
        // and the methods it calls.
        var created = resource.SimulationDate ?? DateTime.UtcNow;
        Resource resourceEntity;
        // A grouping resource always gets a new Resource row, even when the input has an id.
        if (resourceId == null || resource.IsGroupingResource)
        {
            await this.SetSymbol(resource);
            resourceEntity = resource.GetResource();
            // Input from the API that carries a nominal crew keeps it as given.
            if (resource.NominalResourceCrewSize != null && isFromAPI)
            {
                resourceEntity.NominalGroupLeaderCount = resource.NominalResourceCrewSize.GroupLeaderCount;
                resourceEntity.NominalResourceLeaderCount = resource.NominalResourceCrewSize.ResourceLeaderCount;
                resourceEntity.NominalStaffCount = resource.NominalResourceCrewSize.StaffCount;
                resourceEntity.NominalScbaCount = resource.NominalResourceCrewSize.SCBACount;
            }
            else
            {
                // Otherwise the members' nominal crew is used, and only for grouping resources
                // whose input has a nominal crew at all; in every other case the values from
                // GetResource stay.
                var resourceNominalCrewSize = resource.IsGroupingResource && resource.NominalResourceCrewSize != null ? resource.GetMembersNominalCrewSize() : null;
                if (resourceNominalCrewSize != null)
                {
                    resourceEntity.NominalGroupLeaderCount = resourceNominalCrewSize.GroupLeaderCount;
                    resourceEntity.NominalResourceLeaderCount = resourceNominalCrewSize.ResourceLeaderCount;
                    resourceEntity.NominalStaffCount = resourceNominalCrewSize.StaffCount;
                    resourceEntity.NominalScbaCount = resourceNominalCrewSize.SCBACount;
                }
            }

            resourceEntity.IsActive = true;
            resourceEntity.DateCreated = created;
            resourceEntity.IsSingleMissionResource = !resource.IsGroupingResource;
            resourceEntity.ExternalTimestamp = resource.ExternalTimestamp;
            resourceEntity.IsExternal = resource.IsExternal;

            // Checked before the position is set and the row is added, so a mismatch leaves
            // nothing added for this resource.
            await this.ValidateResourceType(resourceEntity);

            resourceEntity.SetMapPosition(resource.GetGeoLocation(), ResourceDataSourceEnum.Device, resource.MapPositionTimestamp ?? DateTime.UtcNow);

            // AddAsync returns the key of the new resource, used for the mission resource and the
            // members below.
            resourceId = await this.resourceRepository.AddAsync(resourceEntity);
        }
        else
        {
            // ResourceDevices are loaded because they serve as the device list when the input has
            // none.
            resourceEntity = await this.resourceRepository.GetSingleByIdAsync((Guid)resourceId, "ResourceDevices");
            if (isFromAPI)
            {
                // Only API input overwrites the stored resource; other callers keep the stored
                // values except for the deletion, FMS and position changes below.
                resourceEntity = resource.ToUpdatedResourceEntity(resourceEntity);
                if (resource.NominalResourceCrewSize != null)
                {
                    resourceEntity.NominalGroupLeaderCount = resource.NominalResourceCrewSize.GroupLeaderCount;
                    resourceEntity.NominalResourceLeaderCount = resource.NominalResourceCrewSize.ResourceLeaderCount;
                    resourceEntity.NominalStaffCount = resource.NominalResourceCrewSize.StaffCount;
                    resourceEntity.NominalScbaCount = resource.NominalResourceCrewSize.SCBACount;
                }
            }

            await this.ValidateResourceType(resourceEntity);

            // Adding a deleted resource to a mission brings it back by clearing its delete date.
            if (resourceEntity.DeleteDate != null)
            {
                //resource should be undeleted
                resourceEntity.DeleteDate = null;
            }

            // An FMS status in the input replaces the stored one, with Device as the default
            // source and the current UTC time as the default timestamp.
            if (resource.FMSStatus != null)
            {
                var source = resource.ResourceFMSDataSource ?? ResourceDataSourceEnum.Device;
                var fmsStatusTimestamp = resource.FMSStatusTimestamp ?? DateTime.UtcNow;
                resourceEntity.FMSStatusEnum = (FMSResourceStatusEnum)resource.FMSStatus;
                resourceEntity.FMSStatusSource = source;
                resourceEntity.FMSStatusDate = fmsStatusTimestamp;
            }
            else
            {
                // Without an FMS status in the input, the stored status and date are copied onto
                // the input, so the steps below see the resource's current status.
                resource.FMSStatus = resourceEntity.FMSStatusEnum;
                resource.FMSStatusTimestamp = resourceEntity.FMSStatusDate;
            }

            resourceEntity.SetMapPosition(resource.GetGeoLocation(), ResourceDataSourceEnum.Device, resource.MapPositionTimestamp ?? DateTime.UtcNow);

            await this.resourceRepository.UpdateAsync(resourceEntity);
        }

        // An input without devices takes the resource's own devices with connection type
        // ResourceId; a resource without a loaded device collection leaves the list null.
        if (resource.Devices == null)
        {
            resource.Devices = resourceEntity.ResourceDevices?.Select(x => new MissionResourceDeviceContract
            {
                MonitoringId = x.MonitoringId,
                OPTA = x.OPTA,
                ConnectionType = ResourceDeviceConnectionType.ResourceId
            }).ToList();
        }

        // No grouping mission resource id is passed, so the new mission resource is never made a
        // member of another group here.
        var addedMissionResource = await this.AddMissionResource(missionId, resource, (Guid)resourceId,
            null, created);

        await this.resourcePersonnelSubservice.UpdatePersonnel(addedMissionResource, resource.Personnel, created);
        // Grouping resources store their members first and then assign staff to the group from the
        // member mission resources.
        if (resource.IsGroupingResource)
        {
            var missionResourcesMemberList = await this.StoreMembersOfGroupingResource(
                missionId,
                resource,
                (Guid)resourceId,
                addedMissionResource.Id,
                created,
                checkResourceIdUniquenessInMissionResult);

            await this.resourceGroupService.AssignStaffToMissionResourceGroup(missionResourcesMemberList, addedMissionResource, created);

            // A crew size in the input overrides the actual crew counts after staff assignment.
            if (resource.ResourceCrewSize != null)
            {
                addedMissionResource.ActualGroupLeaderCount = resource.ResourceCrewSize.GroupLeaderCount;
                addedMissionResource.ActualResourceLeaderCount = resource.ResourceCrewSize.ResourceLeaderCount;
                addedMissionResource.ActualStaffCount = resource.ResourceCrewSize.StaffCount;
                addedMissionResource.ActualScbaCount = resource.ResourceCrewSize.SCBACount;
            }
        }

        // The activity update starts from no previous mission or working status.
        await this.resourceMissionActivitySubservice.UpdateResourceMissionActivity(
            new CheckResourceMissionActivityContract
            {
                MissionResourceId = addedMissionResource.Id,
                MissionId = missionId,
                PreviousMissionStatus = null,
                CurrentMissionStatus = resource.MissionStatus,
                PreviousWorkingStatus = null,
                CurrentWorkingStatus = resource.WorkingStatus,
            }, addedMissionResource);

        // The final update saves the crew and activity changes made after AddMissionResource
        // stored the row.
        await this.missionResourceRepository.UpdateAsync(addedMissionResource);

        return (resourceEntity, addedMissionResource);
    }

    /// <summary>
    /// Throws a ValidationErrorException with localized service type names when the resource's type
    /// belongs to another service type. A resource without a type passes.
    /// </summary>
    private async Task ValidateResourceType(Resource resourceEntity)
    {
        if (resourceEntity.ResourceTypeId != null)
        {
            var resourceType = await this.resourceTypeRepository.GetSingleByIdAsync((Guid)resourceEntity.ResourceTypeId);
            // Example: a resource of one service type with a type defined for another service type
            // fails, and the message names both service types and the type.
            if (resourceType.ServiceType != resourceEntity.ServiceType)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = "ResourceTypeId",
                    ClientMessage = new TranslatedClientMessage(
                        "Resource_ResourceTypeServiceTypeNotMatch",
                        new Dictionary<string, string>
                        {
                            { "ServiceType", this.localizationProvider.GetLocalizedValue(resourceEntity.ServiceType.GetTranslationKey()) },
                            { "ResourceType", resourceType.Type },
                            { "ResourceTypeServiceType", this.localizationProvider.GetLocalizedValue(resourceType.ServiceType.GetTranslationKey()) },
                        })
                });
            }
        }
    }

    /// <summary>
    /// The check is passed to the auxiliary data service, which excludes the given resource id from
    /// the search.
    /// </summary>
    public Task<IsTelemetryIdAlreadyUsedResultContract> IsTelemetryIdAlreadyUsed(
        string telemetryId,
        Guid? excludeResourceId)
    {
        return this.resourceAuxiliaryDataService.IsTelemetryIdAlreadyUsed(telemetryId, excludeResourceId);
    }
}
