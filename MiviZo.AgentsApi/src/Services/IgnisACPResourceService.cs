/*
 * Applies incoming resource updates, keyed by resource and mission external ids, and runs them one
 * at a time behind a process-wide semaphore. If the resource is already linked to the mission, its
 * FMS status and GPS position are updated inside a transaction through the update methods
 * inherited from BaseResourceService. Otherwise the mission and resource are loaded and, if both
 * exist, the resource is added to the mission with data copied from its stored record, and clients
 * are then notified of the mission change. The response object records which of these outcomes
 * happened.
 */
using MiviZo.AgentsApi.Contracts.Resources;
using MiviZo.AgentsApi.Interfaces;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using Interfaces.Resources;
using Common.Enums.EntityEnums;
using DomainModel;
using Framework.DataAccess.DataContext;

namespace MiviZo.AgentsApi.Services
{
    public class IgnisACPResourceService : BaseResourceService, IIgnisACPResourceService
    {
        /// <summary>
        /// Static with an initial count of 1, so every instance in the process shares one gate and
        /// only one update runs at a time.
        /// </summary>
        private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);
        private readonly IRepository<Mission> missionRepository;
        private readonly IRepository<Resource> resourceRepository;
        private readonly IMissionResourceService missionResourceService;
        private readonly IMissionChangeClientNotifier missionChangeClientNotifier;
        private readonly IElsMissionChangeClientNotifier elsMissionChangeClientNotifier;
        /// <summary>
        /// Used only to open the transaction around updates to an existing mission-resource link.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        /// <summary>
        /// The five subservices and the mission-resource repository go to the base class; this
        /// class later reads that repository through the inherited missionResourceRepository
        /// member.
        /// </summary>
        public IgnisACPResourceService(IResourceGPSPositionSubservice resourceGPSPositionSubservice,
            IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
            IResourceFMSSubservice resourceFMSSubservice,
            IResourcePositionSubservice resourcePositionSubservice,
            IMissionResourceMarkerSubservice missionResourceMarkerSubservice,
            IMissionResourceService missionResourceService,
            IMissionChangeClientNotifier missionChangeClientNotifier,
            IElsMissionChangeClientNotifier elsMissionChangeClientNotifier,
            IRepository<MissionResource> missionResourceRepository,
            IRepository<Mission> missionRepository,
            IRepository<Resource> resourceRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider) :
            base(resourceGPSPositionSubservice, resourceDeviceReadingSubservice, resourceFMSSubservice,
                resourcePositionSubservice, missionResourceMarkerSubservice, missionResourceRepository)
        {
            this.missionRepository = missionRepository;
            this.resourceRepository = resourceRepository;
            this.missionResourceService = missionResourceService;
            this.missionChangeClientNotifier = missionChangeClientNotifier;
            this.elsMissionChangeClientNotifier = elsMissionChangeClientNotifier;
            this.dataContextProvider = dataContextProvider;
        }

        /// <summary>
        /// Either updates an existing link or takes the resource over into the mission, never both.
        /// If the mission or the resource is unknown, it returns a response with nothing set.
        /// </summary>
        public async Task<ResourceUpdateResponseContract> UpdateResourece(
            UpdateResourceContract updateResourceContract)
        {
            try
            {
                // The wait happens before any lookup, so two requests for the same pair cannot
                // both find no link and both add the resource.
                await semaphoreSlim.WaitAsync();
                var result = new ResourceUpdateResponseContract();

                // A link counts only when both external ids match, so a resource linked to a
                // different mission falls through to the takeover branch.
                var missionResource = await this.missionResourceRepository.GetFirstOrDefaultAsync(s =>
                    s.Resource.ExternalId == updateResourceContract.ResourceExternalId &&
                    s.Mission.ExternalId == updateResourceContract.MissionExternalId);

                if (missionResource != null)
                {
                    // The status update queues its client notifications on the transaction of this
                    // request; they are sent once it commits.
                    await using var scope = dataContextProvider.CreateTransactionScope();
                    await UpdateResourceProperties(updateResourceContract, result);
                    await scope.CommitAsync();

                    return result;
                }
                else
                {
                    // If either lookup finds nothing, the branch below is skipped and an empty
                    // result is returned.
                    var mission = await missionRepository.GetFirstOrDefaultAsync(s =>
                        s.ExternalId == updateResourceContract.MissionExternalId) ?? null!;

                    // Symbol and ResourceType are loaded eagerly because TakeOverResource copies
                    // their ids into the add request.
                    var resource = await resourceRepository.GetFirstOrDefaultAsync(s =>
                        s.ExternalId == updateResourceContract.ResourceExternalId, new[] { "Symbol", "ResourceType" }) ??
                        null!;

                    if (resource != null && mission != null)
                    {
                        var addResourceResult = await TakeOverResource(updateResourceContract, mission, resource);

                        // Runs after the add whether or not it succeeded, and outside any
                        // transaction scope.
                        await GenerateNotification(mission);

                        // True only for ResourceAddEditResultEnum.Success; every other add result
                        // is reported as false.
                        result.ResourceAddResult = addResourceResult.AddResult == ResourceAddEditResultEnum.Success;
                    }
                    return result;
                }
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Builds an add request with a single resource entry. Names, radio, contact details and
        /// district come from the stored resource, and its nominal crew counts become the actual
        /// crew size. The location comes from the request coordinates. The resource is marked as on
        /// Mission and Available, its FMS source is External, and SkipUsageCheck is passed as true.
        /// </summary>
        private async Task<AddResourcesResultContract> TakeOverResource(UpdateResourceContract updateResourceContract,
            Mission mission,
            Resource resource)
        {
            return await missionResourceService.Add(new AddResourcesContract
            {
                MissionId = mission.Id,
                SkipUsageCheck = true,
                Resources = new List<AddResourceInputContract>
                {
                    new AddResourceInputContract
                    {
                        // A takeover request without an FMS value keeps the resource's stored
                        // status.
                        Id = resource.Id,
                        FMSStatus = (FMSResourceStatusEnum?)updateResourceContract.FMS,
                        ResourceFMSDataSource = ResourceDataSourceEnum.External,
                        Name = resource.Name,
                        RadioCall = resource.RadioCall,
                        RadioChannel = resource.RadioChannel?.Id,
                        Email = resource.Email,
                        ResourceCrewSize = new ActualResourceCrewSizeContract
                        {
                            GroupLeaderCount = resource.NominalGroupLeaderCount,
                            SCBACount = resource.NominalScbaCount,
                            StaffCount = resource.NominalStaffCount,
                            ResourceLeaderCount = resource.NominalResourceLeaderCount
                        },
                        ServiceType = resource.ServiceType,
                        ResourceType = resource.ResourceType?.Id,
                        Symbol = resource.Symbol?.Id,
                        Mobile = resource.Mobile,
                        Phone = resource.Phone,
                        IsGroupingResource = resource.IsGroupingResource,
                        DistrictId = resource.District?.Id,
                        Location = new DomainServices.Contracts.Common.LocationContract(updateResourceContract.Latitude, updateResourceContract.Longitude, string.Empty),
                        MissionStatus = ResourceMissionStatusEnum.Mission,
                        WorkingStatus = ResourceWorkingStatusEnum.Available
                    }
                }
            });

        }

        /// <summary>
        /// The two parts are independent and each is applied only when its inputs are present. GPS
        /// needs both coordinates, so a request with an FMS value and only a latitude updates FMS
        /// and leaves the GPS result unset. Both calls pass on the same MonitoringId and
        /// DateModified.
        /// </summary>
        private async Task UpdateResourceProperties(UpdateResourceContract updateResourceContract, ResourceUpdateResponseContract result)
        {
            if (updateResourceContract.FMS.HasValue)
            {
                result.FMSResultEnum = (await UpdateResourceFMS(new BaseUpdateResourceFMSContract
                {
                    FMS = updateResourceContract.FMS!.Value,
                    MonitoringId = updateResourceContract.MonitoringId,
                    DateModified = updateResourceContract.DateModified
                })).FMSResultEnum;


            }
            if (updateResourceContract.Latitude.HasValue && updateResourceContract.Longitude.HasValue)
            {
                result.GPSResultEnum = (await UpdateResourceGPS(new BaseUpdateResourceGPSContract
                {
                    Latitude = updateResourceContract.Latitude.Value,
                    Longitude = updateResourceContract.Longitude.Value,
                    MonitoringId = updateResourceContract.MonitoringId,
                    DateModified = updateResourceContract.DateModified
                })).GPSResultEnum;
            }
        }
        /// <summary>
        /// Both branches send the same Update event for this one mission; IsElsTakenover only
        /// decides which notifier delivers it.
        /// </summary>
        private async Task GenerateNotification(Mission mission)
        {
            if (!mission.IsElsTakenover)
                await missionChangeClientNotifier.Notify(new MissionChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionIds = new List<Guid> { mission.Id }
                });
            else
                await elsMissionChangeClientNotifier.Notify(new MissionChangeEvent
                {
                    ActionType = ActionTypeEnum.Update,
                    MissionIds = new List<Guid> { mission.Id }
                });
        }

    }
}
