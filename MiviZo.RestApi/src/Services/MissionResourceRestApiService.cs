/*
 * Exposes mission resources to the REST API: it adds resources to a mission, updates them, reads
 * them back as REST contracts, and offers an add-or-update entry point for an external logic feed.
 * Add and the public Update each run inside one database transaction. After writing the resource,
 * both share the mission with a department and, when the rules allow, take over an ELS mission
 * before committing. The write paths first fill missing contract values (symbol, service type,
 * crew counts) from the existing resource, the resource type or the stored mission resource,
 * validate references, and then hand persistence to the domain mission-resource and resource
 * services. Public Update is serialized process-wide by a static semaphore, while Add is not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using MiviZo.RestApi.Contracts.MissionResource;
using Common.Attributes;
using Common.Logging;
using Common;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Symbols;
using DomainModel;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Mission;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Services.Administration;
using Licensing;
using Licensing.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using RestSharp.Extensions;
using Services.CommonServices;

namespace MiviZo.RestApi.Services
{
    public class MissionResourceRestApiService : IMissionResourceRestApiService, IBaseMissionRestApiService<MissionResourceRestApiContract>
    {
        /// <summary>
        /// Static with an initial count of 1, so it is shared by every instance in the process and
        /// lets only one public Update run at a time, whatever lifetime the container gives this
        /// service. SemaphoreSlim is not reentrant, so code running inside Update must not call the
        /// public Update again.
        /// </summary>
        private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);

        private readonly ILogger logger;
        /// <summary>
        /// Queried directly for mission resources, and also to reach their owning Resource through
        /// the navigation property.
        /// </summary>
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IMissionResourceService missionResourceService;
        private readonly IRadioChannelService radioChannelService;
        private readonly IResourceTypeService resourceTypeService;
        private readonly ISymbolService symbolService;
        /// <summary>
        /// Used to find an already existing global or single-mission resource by Id or ExternalId
        /// before anything is created.
        /// </summary>
        private readonly IRepository<Resource> resourceRepository;
        private readonly IRepository<ResourceDevice> resourceDeviceRepository;
        private readonly IResourceService resourceService;
        /// <summary>
        /// Supplies the transaction scope that makes each Add or Update commit or roll back as one
        /// unit.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<Symbol> symbolRepository;
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        private readonly IMissionShareService missionShareService;
        private readonly IRepository<MissionShareConfiguration> missionShareRepository;
        private readonly IResourceUsageSubservice resourceUsageSubservice;
        private readonly IRepository<Mission> missionRepository;
        private readonly IElsMissionService elsMissionService;
        private readonly IOperationContext operationContext;
        private readonly ILicenseManager licenseManager;

        /// <summary>
        /// Each dependency is stored once in a readonly field and never reassigned afterwards.
        /// </summary>
        public MissionResourceRestApiService(
            ILogger logger,
            IRepository<MissionResource> missionResourceRepository,
            IMissionResourceService missionResourceService,
            IRadioChannelService radioChannelService,
            IResourceTypeService resourceTypeService,
            ISymbolService symbolService,
            IRepository<Resource> resourceRepository,
            IRepository<ResourceDevice> resourceDeviceRepository,
            IResourceService resourceService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<Symbol> symbolRepository,
            IRepository<OrganogramArea> organogramAreaRepository,
            IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
            IMissionShareService missionShareService,
            IRepository<MissionShareConfiguration> missionShareRepository,
            IResourceUsageSubservice resourceUsageSubservice,
            IRepository<Mission> missionRepository,
            IElsMissionService elsMissionService,
            IOperationContext operationContext,
            ILicenseManager licenseManager)
        {
            this.logger = logger;
            this.missionResourceRepository = missionResourceRepository;
            this.radioChannelService = radioChannelService;
            this.resourceTypeService = resourceTypeService;
            this.missionResourceService = missionResourceService;
            this.symbolService = symbolService;
            this.resourceRepository = resourceRepository;
            this.resourceDeviceRepository = resourceDeviceRepository;
            this.resourceService = resourceService;
            this.dataContextProvider = dataContextProvider;
            this.symbolRepository = symbolRepository;
            this.organogramAreaRepository = organogramAreaRepository;
            this.missionShareService = missionShareService;
            this.missionShareRepository = missionShareRepository;
            this.resourceUsageSubservice = resourceUsageSubservice;
            this.missionRepository = missionRepository;
            this.elsMissionService = elsMissionService;
            this.operationContext = operationContext;
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// Adds one resource to a mission and returns the new mission resource Id. Precondition:
        /// ServiceType must be set, because the add helpers read contract.ServiceType.Value. The
        /// steps are: resolve the resource type, which may be null; validate references; look for
        /// an existing resource; fill in a symbol; then either attach directly or create a global
        /// resource first. Any exception, or any early result, leaves the transaction uncommitted,
        /// and disposing the uncommitted EF Core transaction rolls the work back.
        /// </summary>
        public async Task<AddOperationResultContract> Add(MissionResourceRestApiContract contract, Guid missionId)
        {
            AddOperationResultContract result = null;
            await using (IDbContextTransaction scope = dataContextProvider.CreateTransactionScope())
            {
                logger.WorkflowInfo($"Adding resource '{contract.Name}' (ResourceId: {contract.ResourceId}) to mission '{missionId}'.");

                // A null resource type is allowed here, unlike in Update. The later code only
                // reads its defaults through null-conditional access.
                ResourceTypeGridContract resourceType = await resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType, (ResourceServicesEnum?)contract.ServiceType);
                // Runs before anything is written. As a side effect it can set
                // contract.OrganogramAreaId from OrganogramAreaExternalId, so the mission-resource
                // add below sees the resolved Id.
                await ValidateMissionResourceContract(contract, missionId);

                // The device's ResourceId is only used when the contract carries a single
                // non-empty MonitoringId and no Devices list, because only that branch of
                // GetMissionResourceDevicesContract reads it.
                ResourceDevice connectedDevice = await resourceDeviceRepository.GetFirstOrDefaultAsync(x => x.MonitoringId == contract.MonitoringId);
                Resource existingResource = await GetExistingResource(contract);

                if (existingResource != null)
                {
                    (bool, string) validation = IsConnectedResourceValid(contract, existingResource);
                    // Item1 is the pass flag and Item2 the message. On success the contract is
                    // tied to the found resource, and because single-mission resources are
                    // rejected, IsSingleMissionResource ends up false here.
                    if (validation.Item1)
                    {
                        contract.ResourceId = existingResource.Id;
                        contract.IsSingleMissionResource = existingResource.IsSingleMissionResource;
                    }
                    else
                    {
                        // A non-null result skips every write below, so the method returns this
                        // failure without committing anything.
                        result = new AddOperationResultContract(Guid.Empty, false, validation.Item2);
                    }
                }

                if (result == null)
                {
                    // Symbol fallback order: the caller's symbol, then the existing resource's
                    // symbol, then the resource type's symbol, then the default base symbol for
                    // the service type. GetDefaultSymbol may still return null when no base symbol
                    // exists.
                    if (!contract.SymbolId.HasValue)
                    {
                        if (existingResource?.SymbolId != null)
                        {
                            contract.SymbolId = existingResource.SymbolId;
                        }
                        else if (resourceType?.SymbolId != null)
                        {
                            contract.SymbolId = resourceType.SymbolId;
                        }
                        else
                        {
                            contract.SymbolId = await GetDefaultSymbol(contract.ServiceType.Value);
                        }
                    }

                    // A name that matches no channel yields a null channel, which becomes a null
                    // RadioChannel Id in both add contracts.
                    GetRadioChannelContract radioChannel = await radioChannelService.GetByChannelName(contract.RadioChannel);

                    // IsSingleMissionResource is a bool?, so this test is true for null and for
                    // true. Only ResourceId == null together with IsSingleMissionResource == false
                    // goes to the else branch, which creates a global resource first. Example:
                    // ResourceId null and IsSingleMissionResource null goes straight to
                    // AddMissionResource with a null Id.
                    if (contract.ResourceId.HasValue || contract.IsSingleMissionResource != false)
                    {
                        AddResourcesResultContract addResult = await AddMissionResource(contract, missionId, resourceType, radioChannel);
                        // FirstOrDefault gives Guid.Empty when the service returns no Ids, and
                        // that value makes the final result report Success = false.
                        Guid missionResourceId = addResult.Guids.FirstOrDefault();

                        // Only runs when no prior resource matched. Station, plate, telemetry,
                        // department and name from the contract are then pushed onto the resource
                        // now behind the new mission resource.
                        if (existingResource == null)
                        {
                            await UpdateResource(contract, missionResourceId);
                        }

                        // Passes existingResource, which is null for a newly created resource, so
                        // the department then comes only from contract.DepartmentStationId.
                        await MissionShareToDepartmentAndTakeover(contract, missionId, existingResource);
                        // The commit happens after sharing and takeover, so a failure in either
                        // one rolls back the resource and mission-resource inserts as well.
                        await scope.CommitAsync();

                        result = new AddOperationResultContract(missionResourceId, missionResourceId != Guid.Empty, "");
                    }
                    else
                    {
                        // Creates the global resource through the resource service. Only when that
                        // succeeds is its Id copied into contract.ResourceId, so
                        // AddMissionResource attaches to it instead of creating another one.
                        AddOperationResultContract resourceResult = await AddResource(contract, resourceType, radioChannel, connectedDevice?.ResourceId);
                        if (resourceResult.Success)
                        {
                            contract.ResourceId = resourceResult.Id;

                            AddResourcesResultContract addResult = await AddMissionResource(contract, missionId, resourceType, radioChannel);
                            Guid missionResourceId = addResult.Guids.FirstOrDefault();

                            if (existingResource == null)
                            {
                                await UpdateResource(contract, missionResourceId);
                            }

                            await MissionShareToDepartmentAndTakeover(contract, missionId, existingResource);
                            await scope.CommitAsync();

                            result = new AddOperationResultContract(missionResourceId, missionResourceId != Guid.Empty, "");
                        }
                        else
                        {
                            // Passes the resource service's failure message through unchanged,
                            // with Guid.Empty as the Id.
                            result = new AddOperationResultContract(Guid.Empty, false, resourceResult.Message);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// ResourceId takes precedence over ExternalId; when neither is given, null is returned.
        /// LogicMissionResourceRestApiContract callers reach this method as a
        /// MissionResourceRestApiContract.
        /// </summary>
        private async Task<Resource> GetExistingResource(MissionResourceRestApiContract contract)
        {
            if (contract.ResourceId.HasValue)
            {
                return await resourceRepository.GetSingleByIdAsync(contract.ResourceId.Value);
            }

            if (!string.IsNullOrEmpty(contract.ExternalId))
            {
                // Several resources may share an external Id. Ordering by DeleteDate and taking
                // the first picks the one with the lowest delete date, and where null falls in
                // that order is up to the database provider.
                return await resourceRepository.GetAll()
                    .Where(d => d.ExternalId == contract.ExternalId)
                    .OrderBy(r => r.DeleteDate)
                    .FirstOrDefaultAsync();
            }

            return null;
        }

        /// <summary>
        /// Returns (true, null) when the found resource may be reused in this mission. It rejects
        /// reuse of a resource that is already single-mission, and it rejects a request to turn a
        /// found global resource into a single-mission one.
        /// </summary>
        private static (bool, string) IsConnectedResourceValid(MissionResourceRestApiContract contract, Resource resource)
        {
            if (resource.IsSingleMissionResource)
            {
                return (false, "Found resource is single mission resource and cannot be used again.");
            }

            if (contract.IsSingleMissionResource.GetValueOrDefault())
            {
                return (false, $"Matched resource with {nameof(contract.ResourceId)}={contract.ResourceId} is global resource and cannot be made single mission resource.");
            }

            return (true, null);
        }

        /// <summary>
        /// Builds the global-resource add contract. Each required crew count falls back from the
        /// contract's actual count, to the resource type's requirement, to 0. Example:
        /// ActualStaffCount null with a type that requires 6 gives 6, and with no type it gives 0.
        /// The SCBA count has no type fallback.
        /// </summary>
        private async Task<AddOperationResultContract> AddResource(MissionResourceRestApiContract contract, ResourceTypeGridContract resourceType, GetRadioChannelContract radioChannel, Guid? connectedDeviceResourceId)
        {
            AddEditResourceContract resourceContract = new AddEditResourceContract
            {
                ExternalId = contract.ExternalId,
                Information = contract.Information,
                IsActive = true,
                IsExternal = contract.IsExternal,
                Name = contract.Name,
                RadioCall = contract.RadioCall,
                RadioChannelId = radioChannel?.Id,
                RequiredGroupLeaderCount = contract.ActualGroupLeaderCount ?? resourceType?.RequiredGroupLeaderCount ?? 0,
                RequiredResourceLeaderCount = contract.ActualResourceLeaderCount ?? resourceType?.RequiredResourceLeaderCount ?? 0,
                RequiredScbaCount = contract.ActualScbaCount.GetValueOrDefault(),
                RequiredStaffCount = contract.ActualStaffCount ?? resourceType?.RequiredStaffCount ?? 0,
                ResourceTypeId = resourceType?.Id,
                ServiceType = (ResourceServicesEnum)contract.ServiceType.Value,
                SymbolId = contract.SymbolId,
                Station = contract.Station,
                HomeStation = contract.HomeStation,
                LicensePlate = contract.LicensePlate,
                TelemetryId = contract.TelemetryId,
                CreatedWithAPI = true,
                IsDoctorResource = contract.IsDoctorResource,
                IsTransportResource = contract.IsTransportResource,
                Devices = GetResourceDevicesContract(contract, connectedDeviceResourceId),
                Email = contract.Email,
                Phone = contract.Phone,
                Mobile = contract.Mobile
            };

            return await resourceService.Add(resourceContract, null);
        }

        /// <summary>
        /// Builds a single-entry add request for the mission. The service's own usage check is
        /// switched off through SkipUsageCheck, so uniqueness within the mission is checked just
        /// below.
        /// </summary>
        private async Task<AddResourcesResultContract> AddMissionResource(MissionResourceRestApiContract contract, Guid missionId, ResourceTypeGridContract resourceType, GetRadioChannelContract radioChannel)
        {
            AddResourcesContract addResourcesContract = new AddResourcesContract
            {
                IsFromAPI = true,
                MissionId = missionId,
                SkipUsageCheck = true,
                Resources = new List<AddResourceInputContract>
                {
                    new AddResourceInputContract
                    {
                        // A null Id reaches the mission-resource service unchanged. This is the
                        // path used when no global resource is looked up or created first.
                        Id = contract.ResourceId,
                        FMSStatus = contract.FMSStatus,
                        ExternalId = contract.ExternalId,
                        ResourceFMSDataSource = ResourceDataSourceEnum.External,
                        Name = contract.Name,
                        RadioCall = contract.RadioCall,
                        RadioChannel = radioChannel?.Id,
                        ResourceCrewSize = new ActualResourceCrewSizeContract
                        {
                            GroupLeaderCount = contract.ActualGroupLeaderCount,
                            SCBACount = contract.ActualScbaCount,
                            StaffCount = contract.ActualStaffCount,
                            ResourceLeaderCount = contract.ActualResourceLeaderCount
                        },
                        ServiceType = (ResourceServicesEnum)contract.ServiceType.Value,
                        ResourceType = resourceType?.Id,
                        Location = new LocationContract(contract.MapLatitude, contract.MapLongitude, contract.MapAddress),
                        MissionStatus = contract.ResourceMissionStatusEnum,
                        WorkingStatus = contract.ResourceWorkingStatusEnum,
                        Information = contract.Information,
                        ExternalTimestamp = contract.ExternalTimestamp,
                        IsGroupLeadingResource = contract.IsGroupLeadingResource,
                        MapPositionTimestamp = contract.MapPositionTimestamp,
                        Devices = GetMissionResourceDevicesContract(contract, contract.ResourceId, GetResourceDeviceConnectionType(contract)),
                        Symbol = contract.SymbolId,
                        TargetLocation = new LocationContract(contract.TargetMapLatitude, contract.TargetMapLongitude, string.Empty),
                        TargetMapPositionDate = contract.TargetMapPositionDate,
                        PlannedArrivalTime = contract.ResourceWorkingStatusEnum == ResourceWorkingStatusEnum.Alarmed ? contract.PlannedArrivalDateTime : null,
                        AlarmDate = contract.AlarmDate,
                        GroupingMissionResourceId = contract.GroupingMissionResourceId,
                        IsExternal = contract.IsExternal,
                        OrganogramArea = contract.OrganogramAreaId,
                        IsOrganogramAreaLeadingResource = contract.IsOrganogramAreaLeadingResource,
                        IsDoctorResource = contract.IsDoctorResource,
                        IsTransportResource = contract.IsTransportResource,
                        MissionAssignmentCode = contract.MissionAssignmentCode,
                        Phone = contract.Phone,
                        Mobile = contract.Mobile,
                        Email = contract.Email,
                        NominalResourceCrewSize = new ResourceCrewSizeContract
                        {
                            GroupLeaderCount = contract.MaxGroupLeaderCount ?? resourceType?.RequiredGroupLeaderCount ?? 0,
                            SCBACount = contract.MaxScbaCount.GetValueOrDefault(),
                            StaffCount = contract.MaxStaffCount ?? resourceType?.RequiredStaffCount ?? 0,
                            ResourceLeaderCount = contract.MaxResourceLeaderCount ?? resourceType?.RequiredResourceLeaderCount ?? 0
                        }
                    }
                }
            };

            // A ResourceId of null is checked as Guid.Empty by GetValueOrDefault. The throw aborts
            // the surrounding Add before its commit.
            CheckResourceIdUniquenessInMissionResult uniquenessResult = await resourceUsageSubservice.CheckResourceIdUniquenessInMission(addResourcesContract.MissionId, addResourcesContract.Resources);
            if (uniquenessResult.IsAlreadyUsed(contract.ResourceId.GetValueOrDefault()))
            {
                throw new InvalidOperationException($"MissionResource with {nameof(contract.ResourceId)}: {contract.ResourceId} exists in mission");
            }

            return await missionResourceService.Add(addResourcesContract);
        }

        /// <summary>
        /// Returns every non-deleted mission resource of the mission.
        /// </summary>
        public async Task<List<MissionResourceRestApiContract>> Get(Guid missionId)
        {
            return await GetMissionResourcesForRestApi(missionId, null, null);
        }

        /// <summary>
        /// Filters by mission resource Id within the mission; null when nothing matches.
        /// </summary>
        public async Task<MissionResourceRestApiContract> Get(Guid id, Guid missionId)
        {
            return (await GetMissionResourcesForRestApi(missionId, id, null)).FirstOrDefault();
        }

        /// <summary>
        /// Filters by the owning resource's ExternalId within the mission; returns the first match
        /// or null.
        /// </summary>
        public async Task<MissionResourceRestApiContract> GetByExternalId(string externalId, Guid missionId)
        {
            return (await GetMissionResourcesForRestApi(missionId, null, externalId)).FirstOrDefault();
        }

        /// <summary>
        /// Updates one mission resource and its resource inside a transaction, then shares or takes
        /// over the mission and commits. The static semaphore serializes all calls across the
        /// process. The finally block releases it on every exit, including exceptions thrown by the
        /// lookup or the edit.
        /// </summary>
        public async Task<OperationResultContract> Update(MissionResourceRestApiContract contract, Guid id, Guid missionId)
        {
            try
            {
                logger.WorkflowInfo($"Updating mission resource. MissionId: {missionId}, ResourceId: {contract.ResourceId}.");
                await semaphoreSlim.WaitAsync();

                await using (IDbContextTransaction scope = dataContextProvider.CreateTransactionScope())
                {
                    // SingleAsync throws when no mission resource has this Id, so an unknown Id
                    // ends as an exception and not as a failed result.
                    Resource resourceEntity = await missionResourceRepository.GetMany(o => o.Id == id)
                        .Select(o => o.Resource)
                        .SingleAsync();

                    OperationResultContract result = await Update(resourceEntity, contract, id, missionId);
                    await MissionShareToDepartmentAndTakeover(contract, missionId, resourceEntity);
                    await scope.CommitAsync();
                    return result;
                }
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Applies merge semantics. A null count, symbol or service type, or a phone, mobile or
        /// email that RestSharp's HasValue reports as empty, keeps the stored value. Fields outside
        /// this list, such as Name, RadioCall, location and statuses, go to the edit contract
        /// exactly as sent, so callers must supply them.
        /// </summary>
        private async Task<OperationResultContract> Update(Resource resourceEntity, MissionResourceRestApiContract contract, Guid id, Guid missionId)
        {
            MissionResource missionResource = await missionResourceRepository.GetSingleByIdAsync(id);

            if (!contract.ServiceType.HasValue)
            {
                // The resource's stored service type is cast to the REST enum, so the two enums
                // must keep matching numeric values.
                contract.ServiceType = (RestApiResourceServicesEnum)resourceEntity.ServiceType;
            }
            if (!contract.SymbolId.HasValue)
            {
                contract.SymbolId = missionResource.SymbolId;
            }
            if (!contract.ActualGroupLeaderCount.HasValue)
            {
                contract.ActualGroupLeaderCount = missionResource.ActualGroupLeaderCount;
            }
            if (!contract.ActualResourceLeaderCount.HasValue)
            {
                contract.ActualResourceLeaderCount = missionResource.ActualResourceLeaderCount;
            }
            if (!contract.ActualScbaCount.HasValue)
            {
                contract.ActualScbaCount = missionResource.ActualScbaCount;
            }
            if (!contract.ActualStaffCount.HasValue)
            {
                contract.ActualStaffCount = missionResource.ActualStaffCount;
            }
            if (!contract.MaxGroupLeaderCount.HasValue)
            {
                contract.MaxGroupLeaderCount = missionResource.MaxGroupLeaderCount;
            }
            if (!contract.MaxResourceLeaderCount.HasValue)
            {
                contract.MaxResourceLeaderCount = missionResource.MaxResourceLeaderCount;
            }
            if (!contract.MaxScbaCount.HasValue)
            {
                contract.MaxScbaCount = missionResource.MaxScbaCount;
            }
            if (!contract.MaxStaffCount.HasValue)
            {
                contract.MaxStaffCount = missionResource.MaxStaffCount;
            }
            if (!contract.Phone.HasValue())
            {
                contract.Phone = missionResource.Phone;
            }
            if (!contract.Mobile.HasValue())
            {
                contract.Mobile = missionResource.Mobile;
            }
            if (!contract.Email.HasValue())
            {
                contract.Email = missionResource.Email;
            }

            ResourceTypeGridContract resourceType = await resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType, (ResourceServicesEnum?)contract.ServiceType);
            // Update requires a known resource type and returns a failed
            // AddOperationResultContract (Guid.Empty, Success false) when the name and service
            // type match none.
            if (resourceType == null)
            {
                return new AddOperationResultContract(Guid.Empty, false, "ResourceType = " + contract.ResourceType + " not found.");
            }

            await ValidateMissionResourceContract(contract, missionId);

            GetRadioChannelContract radioChannel = await radioChannelService.GetByChannelName(contract.RadioChannel);

            // True only when both the working status and the mission status change, and the stored
            // resource was Available and Finished. Example: stored Available/Finished with
            // incoming Alarmed and a different mission status gives true. Incoming Available with
            // only a new mission status gives false.
            bool isReleasedResourceReactivated = missionResource.ResourceWorkingStatusEnum != contract.ResourceWorkingStatusEnum
                && missionResource.ResourceMissionStatusEnum != contract.ResourceMissionStatusEnum
                && missionResource != null
                && missionResource.ResourceWorkingStatusEnum == ResourceWorkingStatusEnum.Available
                && missionResource.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Finished;

            EditResourceInputContract editContract = new EditResourceInputContract
            {
                Id = id,
                FMSStatus = contract.FMSStatus,
                ResourceFMSDataSource = ResourceDataSourceEnum.External,
                Name = contract.Name,
                RadioCall = contract.RadioCall,
                RadioChannel = radioChannel?.Id,
                ResourceCrewSize = new ActualResourceCrewSizeContract
                {
                    GroupLeaderCount = contract.ActualGroupLeaderCount,
                    SCBACount = contract.ActualScbaCount,
                    StaffCount = contract.ActualStaffCount,
                    ResourceLeaderCount = contract.ActualResourceLeaderCount
                },
                ServiceType = (ResourceServicesEnum)contract.ServiceType.Value,
                ResourceType = resourceType.Id,
                Location = new LocationContract(contract.MapLatitude, contract.MapLongitude, contract.MapAddress),
                MissionStatus = contract.ResourceMissionStatusEnum,
                WorkingStatus = contract.ResourceWorkingStatusEnum,
                Information = contract.Information,
                ExternalTimestamp = contract.ExternalTimestamp,
                MapPositionTimestamp = contract.MapPositionTimestamp,
                FMSStatusTimestamp = contract.FMSStatusTimestamp,
                IsGroupLeadingResource = contract.IsGroupLeadingResource,
                Devices = GetMissionResourceDevicesContract(contract, resourceEntity.Id, GetResourceDeviceConnectionType(contract)),
                Symbol = contract.SymbolId,
                TargetLocation = new LocationContract(contract.TargetMapLatitude, contract.TargetMapLongitude, string.Empty),
                TargetMapPositionDate = contract.TargetMapPositionDate,
                PlannedArrivalTime = contract.ResourceWorkingStatusEnum == ResourceWorkingStatusEnum.Alarmed ? contract.PlannedArrivalDateTime : null,
                AlarmDate = contract.AlarmDate,
                IsFromAPI = true,
                GroupingMissionResourceId = contract.GroupingMissionResourceId,
                OrganogramArea = contract.OrganogramAreaId,
                IsOrganogramAreaLeadingResource = contract.IsOrganogramAreaLeadingResource,
                IsTransportResource = contract.IsTransportResource,
                IsDoctorResource = contract.IsDoctorResource,
                MissionAssignmentCode = contract.MissionAssignmentCode,
                Email = contract.Email,
                Phone = contract.Phone,
                Mobile = contract.Mobile,
                NominalResourceCrewSize = new ResourceCrewSizeContract
                {
                    GroupLeaderCount = contract.MaxGroupLeaderCount.GetValueOrDefault(),
                    SCBACount = contract.MaxScbaCount.GetValueOrDefault(),
                    StaffCount = contract.MaxStaffCount.GetValueOrDefault(),
                    ResourceLeaderCount = contract.MaxResourceLeaderCount.GetValueOrDefault()
                }
            };

            // The boolean tells the edit whether this update reactivates a released resource; the
            // argument before it is passed as false.
            EditResourceResultContract editResult = await missionResourceService.Edit(missionId, editContract, null, false, isReleasedResourceReactivated);

            // Resource-level fields are written after the mission-resource edit, in the same
            // transaction opened by the public Update.
            await UpdateResource(contract, id);

            // Only Success is set, derived from the edit result enum; no message is returned.
            return new OperationResultContract
            {
                Success = editResult.Result == ResourceAddEditResultEnum.Success
            };
        }

        /// <summary>
        /// Pushes HomeStation, Station, LicensePlate, TelemetryId, DepartmentStationId and Name
        /// onto the resource behind a mission resource. SingleAsync throws when no mission resource
        /// has this Id.
        /// </summary>
        private async Task UpdateResource(MissionResourceRestApiContract contract, Guid missionResourceId)
        {
            Resource resource = await missionResourceRepository.GetAll()
                .Where(o => o.Id == missionResourceId)
                .Select(o => o.Resource)
                .SingleAsync();

            // An empty or null string counts as no value, so on its own it never triggers the
            // edit. Example: all four strings empty, no department, and Name equal to the stored
            // name means no call is made.
            bool hasChanges = !string.IsNullOrEmpty(contract.HomeStation)
                || !string.IsNullOrEmpty(contract.Station)
                || !string.IsNullOrEmpty(contract.LicensePlate)
                || !string.IsNullOrEmpty(contract.TelemetryId)
                || contract.DepartmentStationId.HasValue
                || contract.Name != resource.Name;

            if (hasChanges)
            {
                EditResourceFromAPILogicContract resourceContract = new EditResourceFromAPILogicContract
                {
                    Id = resource.Id,
                    HomeStation = contract.HomeStation,
                    Station = contract.Station,
                    LicensePlate = contract.LicensePlate,
                    TelemetryId = contract.TelemetryId,
                    DepartmentStationId = contract.DepartmentStationId,
                    Name = contract.Name
                };

                await resourceService.EditResourceFromAPILogic(resourceContract, null);
            }
        }

        /// <summary>
        /// The department comes from the contract, falling back to the resource's DepartmentId;
        /// when neither exists nothing happens. Takeover runs before sharing, and both need the
        /// mission loaded by Id.
        /// </summary>
        private async Task MissionShareToDepartmentAndTakeover(MissionResourceRestApiContract contract, Guid missionId, Resource resourceEntity)
        {
            logger.WorkflowInfo($"Starting mission sharing with department and takeover. MissionId: {missionId}.");

            Guid? departmentStationId = contract.DepartmentStationId;
            if (!departmentStationId.HasValue && resourceEntity != null)
            {
                departmentStationId = resourceEntity.DepartmentId;
            }

            if (!departmentStationId.HasValue)
            {
                return;
            }

            Mission mission = await missionRepository.GetSingleByIdAsync(missionId);

            // Takeover only applies to ELS missions that are not taken over yet and are not of the
            // Information type, and the license check below also skips it for police
            // organizations.
            if (mission.MissionCategory == MissionCategoryEnum.Els
                && !mission.IsElsTakenover
                && mission.ElsMissionType != ElsMissionTypeEnum.Information)
            {
                logger.WorkflowInfo($"Starting mission takeover. MissionId: {missionId}.");

                License license = await licenseManager.GetLicense();
                if (license.Organization != OrganizationEnum.POLICE)
                {
                    await elsMissionService.Takeover(missionId, null, null, null);
                }
            }

            // Sharing is independent of the takeover result. Every mission that is not of the
            // Information type is fully shared with the department.
            if (mission.ElsMissionType != ElsMissionTypeEnum.Information)
            {
                logger.WorkflowInfo($"Starting mission sharing. MissionId: {missionId}, DepartmentStationId: {departmentStationId.Value}.");

                await missionShareService.ShareToDepartment(new MissionShareToDepartmentContract
                {
                    MissionId = missionId,
                    ShareStatus = MissionShareStatusEnum.FullyShared,
                    DepartmentStationId = departmentStationId.Value
                });
            }
        }

        /// <summary>
        /// Loads the mission's non-deleted mission resources together with the navigations
        /// GetContractFromModel reads. The optional Id and external-Id filters are combined with
        /// AND, so passing both narrows to rows that match both.
        /// </summary>
        public async Task<List<MissionResourceRestApiContract>> GetMissionResourcesForRestApi(Guid missionId, Guid? id = null, string externalId = null)
        {
            IQueryable<MissionResource> query = missionResourceRepository.GetAll()
                .Include(x => x.Resource).ThenInclude(x => x.ResourceType)
                .Include(x => x.Resource).ThenInclude(x => x.ResourceDevices)
                .Include(x => x.Resource).ThenInclude(x => x.SingleMissionResourceDevices)
                .Include(x => x.RadioChannel)
                .Include(x => x.OrganogramArea)
                .Include(x => x.MissionResourceDevices)
                .Where(r => r.DeleteDate == null && r.MissionId == missionId);

            if (id.HasValue)
            {
                query = query.Where(r => r.Id == id);
            }

            if (!string.IsNullOrEmpty(externalId))
            {
                query = query.Where(r => r.Resource.ExternalId == externalId);
            }

            // GetContractFromModel runs in the final projection, so EF Core evaluates it on the
            // client after loading the included navigations. MissionResourceDevices is
            // included here, so the device fields are loaded with the query.
            return await query.Select(s => GetContractFromModel(s)).ToListAsync();
        }

        /// <summary>
        /// Lists mission resources across all missions that are unlocked, not ended, not
        /// simulations or templates, and whose resource is not Available. A null start date or an
        /// empty external or telemetry Id switches that filter off.
        /// </summary>
        public async Task<List<MissionResourceRestApiContract>> GetResourcesInActiveMissions(DateTime? missionStartDateMin, string resourceExternalId, string resourceTelemetryId)
        {
            return await missionResourceRepository.GetAll()
                .Include(x => x.Resource.ResourceType)
                .Include(x => x.Resource.ResourceDevices)
                .Include(x => x.Resource.SingleMissionResourceDevices)
                .Include(x => x.RadioChannel)
                .Include(x => x.MissionResourceDevices)
                .Where(o => o.DeleteDate == null
                    && !o.Mission.IsLocked
                    && o.Mission.MissionCategory != MissionCategoryEnum.Simulation
                    && o.Mission.MissionCategory != MissionCategoryEnum.MissionTemplate
                    && o.Mission.EndDate == null
                    && (missionStartDateMin == null || o.Mission.StartDate >= missionStartDateMin)
                    && (string.IsNullOrEmpty(resourceExternalId) || o.Resource.ExternalId == resourceExternalId)
                    && (string.IsNullOrEmpty(resourceTelemetryId) || o.Resource.TelemetryId == resourceTelemetryId)
                    && o.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Available
                    && o.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Available)
                .Select(s => GetContractFromModel(s))
                .ToListAsync();
        }

        /// <summary>
        /// Maps a mission resource to its REST contract. missionResource.Resource must be loaded,
        /// because many fields are read from it without a null check. Position and address come
        /// from the resource, while target position and status come from the mission resource.
        /// </summary>
        public static MissionResourceRestApiContract GetContractFromModel(MissionResource missionResource)
        {
            return new MissionResourceRestApiContract
            {
                ActualGroupLeaderCount = missionResource.ActualGroupLeaderCount,
                ActualScbaCount = missionResource.ActualScbaCount,
                ActualStaffCount = missionResource.ActualStaffCount,
                ActualResourceLeaderCount = missionResource.ActualResourceLeaderCount,
                ExternalId = missionResource.Resource.ExternalId,
                ExternalTimestamp = missionResource.ExternalTimestamp,
                DateModified = missionResource.DateModified,
                FMSStatus = missionResource.InMissionFMSStatusEnum,
                FMSStatusTimestamp = missionResource.InMissionFMSStatusDate,
                Information = missionResource.Information,
                Id = missionResource.Id,
                MapAddress = missionResource.Resource.MapAddress,
                MapLatitude = missionResource.Resource.MapLatitude,
                MapLongitude = missionResource.Resource.MapLongitude,
                MapPositionTimestamp = missionResource.Resource.MapPositionDate,
                MissionId = missionResource.MissionId,
                IsGroupLeadingResource = missionResource.IsGroupLeadingResource,
                Name = missionResource.Name,
                Abbreviation = missionResource.Resource.Abbreviation,
                RadioCall = missionResource.RadioCall ?? missionResource.Resource.RadioCall,
                RadioChannel = missionResource.RadioChannel != null ? missionResource.RadioChannel.Name : string.Empty,
                ResourceId = missionResource.ResourceId,
                ResourceMissionStatusEnum = missionResource.ResourceMissionStatusEnum,
                ResourceWorkingStatusEnum = missionResource.ResourceWorkingStatusEnum,
                ResourceType = missionResource.Resource.ResourceType?.Type,
                ServiceType = (RestApiResourceServicesEnum)missionResource.Resource.ServiceType,
                MonitoringId = missionResource.MissionResourceDevices?.Select(rd => rd.MonitoringId).FirstOrDefault(),
                OPTA = missionResource.MissionResourceDevices?.Select(rd => rd.OPTA).FirstOrDefault(),
                Devices = missionResource.MissionResourceDevices?
                    .Select(rd => new ResourceDeviceRestApiContract
                    {
                        MonitoringId = rd.MonitoringId,
                        OPTA = rd.OPTA
                    })
                    .ToList() ?? new List<ResourceDeviceRestApiContract>(),
                SymbolId = missionResource.SymbolId,
                IsSingleMissionResource = missionResource.Resource.IsSingleMissionResource,
                GroupingMissionResourceId = missionResource.GroupingMissionResourceId,
                LicensePlate = missionResource.Resource.LicensePlate,
                HomeStation = missionResource.Resource.HomeStation,
                Station = missionResource.Resource.Station,
                TargetMapLatitude = missionResource.TargetMapLatitude,
                TargetMapLongitude = missionResource.TargetMapLongitude,
                TargetMapPositionDate = missionResource.TargetMapPositionDate,
                PlannedArrivalDateTime = ResourceDateTimeHelper.GetPlannedArrivalDateTime(missionResource.PlannedArrivalTime),
                AlarmDate = missionResource.AlarmDate,
                OrganogramAreaId = missionResource.OrganogramAreaId,
                OrganogramAreaExternalId = missionResource.OrganogramArea != null ? missionResource.OrganogramArea.ExternalId : null,
                IsOrganogramAreaLeadingResource = missionResource.IsOrganogramAreaLeadingResource,
                TelemetryId = missionResource.Resource.TelemetryId,
                DepartmentStationId = missionResource.Resource.DepartmentId,
                IsDoctorResource = missionResource.IsDoctorResource,
                IsTransportResource = missionResource.IsTransportResource,
                MissionAssignmentCode = missionResource.MissionAssignmentCode,
                Phone = missionResource.Phone,
                Email = missionResource.Email,
                Mobile = missionResource.Mobile,
                FMSStatusArrived = missionResource.FMSStatusArrived,
                FMSStatusMarch = missionResource.FMSStatusMarch,
                FMSStatusFinished = missionResource.FMSStatusFinished,
                FMSStatusStation = missionResource.FMSStatusStation
            };
        }

        /// <summary>
        /// Throws InvalidOperationException for an unknown symbol, for a grouping mission resource
        /// that is not a grouping resource of this mission, or for an organogram area outside the
        /// mission. When OrganogramAreaId is given it wins over OrganogramAreaExternalId.
        /// </summary>
        private async Task ValidateMissionResourceContract(MissionResourceRestApiContract contract, Guid missionId)
        {
            if (contract.SymbolId.HasValue && !await symbolService.DoesSymbolExist(contract.SymbolId.Value))
            {
                throw new InvalidOperationException($"Symbol with {nameof(contract.SymbolId)}: {contract.SymbolId} does not exists in system");
            }

            if (contract.GroupingMissionResourceId.HasValue
                && !await missionResourceRepository.AnyAsync(o => o.Id == contract.GroupingMissionResourceId && o.MissionId == missionId && o.IsGroupingResource))
            {
                throw new InvalidOperationException($"Mission resource with {nameof(contract.GroupingMissionResourceId)}: {contract.GroupingMissionResourceId} does not exists in system");
            }

            if (!contract.OrganogramAreaId.HasValue && string.IsNullOrEmpty(contract.OrganogramAreaExternalId))
            {
                return;
            }

            if (contract.OrganogramAreaId.HasValue)
            {
                if (!await organogramAreaRepository.AnyAsync(o => o.Id == contract.OrganogramAreaId.Value && o.MissionId == missionId))
                {
                    throw new InvalidOperationException($"Mission resource with {nameof(contract.OrganogramAreaId)}: {contract.OrganogramAreaId} does not exists in system");
                }

                return;
            }

            // Resolves the external Id to an Id within the mission and writes it back into the
            // contract. No match yields Guid.Empty and the throw below, while more than one match
            // makes SingleOrDefaultAsync throw.
            contract.OrganogramAreaId = await organogramAreaRepository.GetAll()
                .Where(o => o.ExternalId == contract.OrganogramAreaExternalId && o.MissionId == missionId)
                .Select(o => o.Id)
                .SingleOrDefaultAsync();

            if (contract.OrganogramAreaId == Guid.Empty)
            {
                throw new InvalidOperationException("Mission resource with OrganogramAreaExternalId: " + contract.OrganogramAreaExternalId + " does not exists in system");
            }
        }

        /// <summary>
        /// Checks mission resources of this mission whatever their DeleteDate, so soft-deleted rows
        /// also make an external Id count as used.
        /// </summary>
        public async Task<bool> IsExternalIdUnique(string externalId, Guid missionId)
        {
            return !await missionResourceRepository.AnyAsync(o => o.Resource.ExternalId == externalId && o.MissionId == missionId);
        }

        /// <summary>
        /// A null IsSingleMissionResource is treated as false, giving the ResourceId connection
        /// type.
        /// </summary>
        private static ResourceDeviceConnectionType GetResourceDeviceConnectionType(MissionResourceRestApiContract contract)
        {
            return contract.IsSingleMissionResource.GetValueOrDefault()
                ? ResourceDeviceConnectionType.SingleMissionResourceId
                : ResourceDeviceConnectionType.ResourceId;
        }

        /// <summary>
        /// Maps the service type to a symbol category and takes the Id of one base symbol in that
        /// category. When several qualify, which one comes first is not fixed by any ordering. When
        /// none exists, Guid.Empty is turned into null.
        /// </summary>
        private async Task<Guid?> GetDefaultSymbol(RestApiResourceServicesEnum serviceType)
        {
            SymbolCategoryEnum symbolCategoryEnum = SymbolCategoryMapHelper.GetSymbolCategory((ResourceServicesEnum)serviceType);

            Guid symbolId = await symbolRepository.GetMany(o => o.SymbolCategoryEnum == symbolCategoryEnum && o.IsResourceBaseSymbol)
                .Select(o => o.Id)
                .FirstOrDefaultAsync();

            if (symbolId == Guid.Empty)
            {
                return null;
            }

            return symbolId;
        }

        /// <summary>
        /// Add-or-update entry for the logic feed. It matches an existing mission resource by Id,
        /// then by the resource's ExternalId, within the mission. It resolves the resource type,
        /// creating it when missing, and then routes to AddFromAPILogic or UpdateFromAPILogic.
        /// </summary>
        public async Task<AddOperationResultContract> AddUpdateFromAPILogic(LogicMissionResourceRestApiContract contract, Guid missionId)
        {
            logger.WorkflowInfo($"Adding or updating mission resource. MissionId: {missionId}, ResourceId: {contract.ResourceId}.");

            MissionResource missionResource = await missionResourceRepository.GetFirstOrDefaultAsync(o => o.MissionId == missionId && o.Id == contract.Id);

            if (missionResource == null && !string.IsNullOrEmpty(contract.ExternalId))
            {
                missionResource = await missionResourceRepository.GetFirstOrDefaultAsync(o => o.MissionId == missionId && o.Resource.ExternalId == contract.ExternalId);
            }

            ResourceTypeGridContract resourceType = await resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType.Type, (ResourceServicesEnum)contract.ResourceType.ServiceType);

            if (resourceType == null)
            {
                if (string.IsNullOrEmpty(contract.ResourceType.ExternalId))
                {
                    // The default external Id joins the type name and the service type's enum
                    // member name with a hyphen. Example: Type "T1" with a member named S gives
                    // "T1-S".
                    contract.ResourceType.ExternalId = $"{contract.ResourceType.Type}-{contract.ResourceType.ServiceType}";
                }

                AddOperationResultContract addResourceTypeResult = await resourceTypeService.Add(new FormResourceTypeInputContract
                {
                    Description = contract.ResourceType.Description,
                    ServiceType = (ResourceServicesEnum)contract.ResourceType.ServiceType,
                    Type = contract.ResourceType.Type,
                    ExternalId = contract.ResourceType.ExternalId,
                    RequiredGroupLeaderCount = contract.ResourceType.GroupLeaderCount,
                    RequiredStaffCount = contract.ResourceType.StaffCount,
                    RequiredResourceLeaderCount = contract.ResourceType.ResourceLeaderCount
                }, null);

                if (!addResourceTypeResult.Success)
                {
                    return addResourceTypeResult;
                }

                // The type is read again after creation so that its Id, defaults and symbol are
                // available to the add or update path.
                resourceType = await resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType.Type, (ResourceServicesEnum)contract.ResourceType.ServiceType);
            }

            // The service type is always taken from the resolved resource type, replacing any
            // value the caller sent.
            contract.ServiceType = (RestApiResourceServicesEnum)resourceType.ServiceType;

            if (missionResource == null)
            {
                return await AddFromAPILogic(contract, missionId, resourceType);
            }

            // Without an OrganogramAreaId, both organogram fields are overwritten with the stored
            // area's values, or null when there is none, so a caller-sent external Id is dropped.
            if (!contract.OrganogramAreaId.HasValue)
            {
                contract.OrganogramAreaExternalId = missionResource.OrganogramArea?.ExternalId;
                contract.OrganogramAreaId = missionResource.OrganogramArea?.Id;
            }

            return await UpdateFromAPILogic(contract, missionId, missionResource.Id);
        }

        /// <summary>
        /// Fills the symbol the same way Add does, except that the default symbol is only looked up
        /// when a service type is known. It then converts to the plain REST contract and delegates
        /// to the public Add, which opens its own transaction.
        /// </summary>
        private async Task<AddOperationResultContract> AddFromAPILogic(LogicMissionResourceRestApiContract contract, Guid missionId, ResourceTypeGridContract resourceType)
        {
            Resource existingResource = await GetExistingResource(contract);

            logger.WorkflowInfo($"Adding mission resource from API. MissionId: {missionId}, ResourceId: {contract.ResourceId}.");

            if (!contract.ServiceType.HasValue)
            {
                if (existingResource != null)
                {
                    contract.ServiceType = (RestApiResourceServicesEnum)existingResource.ServiceType;
                }
                else
                {
                    contract.ServiceType = (RestApiResourceServicesEnum)resourceType.ServiceType;
                }
            }

            if (!contract.SymbolId.HasValue)
            {
                if (existingResource?.SymbolId != null)
                {
                    contract.SymbolId = existingResource.SymbolId;
                }
                else if (resourceType.SymbolId.HasValue)
                {
                    contract.SymbolId = resourceType.SymbolId;
                }
                else if (contract.ServiceType.HasValue)
                {
                    contract.SymbolId = await GetDefaultSymbol(contract.ServiceType.Value);
                }
            }

            MissionResourceRestApiContract missionResourceContract = contract.GetMissionResourceRestApiContract();
            missionResourceContract.ResourceType = contract.ResourceType.Type;

            return await Add(missionResourceContract, missionId);
        }

        /// <summary>
        /// Converts to the plain REST contract, falls back to the resource type's service type, and
        /// runs the public Update, which takes the semaphore and its own transaction. The result is
        /// wrapped with the mission resource Id.
        /// </summary>
        private async Task<AddOperationResultContract> UpdateFromAPILogic(LogicMissionResourceRestApiContract contract, Guid missionId, Guid missionResourceId)
        {
            MissionResourceRestApiContract missionResourceContract = contract.GetMissionResourceRestApiContract();
            missionResourceContract.ResourceType = contract.ResourceType.Type;

            if (!missionResourceContract.ServiceType.HasValue)
            {
                missionResourceContract.ServiceType = contract.ResourceType.ServiceType;
            }

            OperationResultContract updateResult = await Update(missionResourceContract, missionResourceId, missionId);

            return new AddOperationResultContract(missionResourceId, updateResult.Success, updateResult.Message);
        }

        /// <summary>
        /// Delegates to the mission-resource service for the mission's FMS status data and copies
        /// each entry field by field into the REST contract.
        /// </summary>
        public async Task<List<MissionResourceFMSRestApiContract>> GetResourcesFMS(Guid missionId)
        {
            GetResourcesFMSSearchContract searchContract = new GetResourcesFMSSearchContract
            {
                MissionId = missionId
            };

            List<GetResourcesFMSContract> resources = await missionResourceService.GetResourcesFMS(searchContract);

            return resources
                .Select(o => new MissionResourceFMSRestApiContract
                {
                    Id = o.MissionResourceId,
                    ExternalId = o.ExternalId,
                    FMSStatusAlarmed = o.FMSStatusAlarmed,
                    FMSStatusArrived = o.FMSStatusArrived,
                    FMSStatusFinished = o.FMSStatusFinished,
                    FMSStatusMarch = o.FMSStatusMarch,
                    FMSStatusStation = o.FMSStatusStation
                })
                .ToList();
        }

        /// <summary>
        /// Produces the device list for a new global resource. connectedDeviceResourceId comes from
        /// an existing device with the same MonitoringId, and no connection type is set.
        /// </summary>
        private List<ResourceDeviceContract> GetResourceDevicesContract(MissionResourceRestApiContract contract, Guid? connectedDeviceResourceId)
        {
            List<ResourceDeviceContract> devices = new List<ResourceDeviceContract>();

            foreach (MissionResourceDeviceContract device in GetMissionResourceDevicesContract(contract, connectedDeviceResourceId, null))
            {
                devices.Add((ResourceDeviceContract)device);
            }

            return devices;
        }

        /// <summary>
        /// A non-empty Devices list takes precedence, and entries with a blank MonitoringId are
        /// skipped. Only the single MonitoringId fallback gets connectedDeviceResourceId as its
        /// ResourceId. Example: Devices [{"", x}, {"M1", y}] gives one device, M1. An empty Devices
        /// list with MonitoringId "M2" gives one M2 device carrying that ResourceId. Neither source
        /// gives an empty list.
        /// </summary>
        private List<MissionResourceDeviceContract> GetMissionResourceDevicesContract(MissionResourceRestApiContract contract, Guid? connectedDeviceResourceId, ResourceDeviceConnectionType? connectionType)
        {
            List<MissionResourceDeviceContract> devices = new List<MissionResourceDeviceContract>();

            if (contract.Devices?.Count > 0)
            {
                foreach (ResourceDeviceRestApiContract device in contract.Devices)
                {
                    if (string.IsNullOrWhiteSpace(device.MonitoringId))
                    {
                        continue;
                    }

                    devices.Add(new MissionResourceDeviceContract
                    {
                        MonitoringId = device.MonitoringId,
                        OPTA = device.OPTA,
                        ConnectionType = connectionType
                    });
                }
            }
            else if (!string.IsNullOrEmpty(contract.MonitoringId))
            {
                devices.Add(new MissionResourceDeviceContract
                {
                    MonitoringId = contract.MonitoringId,
                    OPTA = contract.OPTA,
                    ResourceId = connectedDeviceResourceId,
                    ConnectionType = connectionType
                });
            }

            return devices;
        }
    }
}
