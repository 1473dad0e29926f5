/*
 * Reads and writes the FMS status of resources for a REST layer, finding a resource by internal
 * id, external id or monitoring id. The write methods first resolve and check the target resource.
 * When the contract carries a monitoring id, they also check that it points to the same resource.
 * UpdateFMSStatus then copies the contract into a ChangeResourcesFMSContract and passes it to the
 * FMS subservice. The read methods load Resource entities and map them to
 * ResourceFMSRestApiContract, either through MapToRestApiContract or through an inline query
 * projection. Monitoring id lookups go through the device reading subservice, whose result offers
 * both a set of ids (All) and a single id (ResouceId).
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

public class ResourceFMSRestApiService : IResourceFMSRestApiService
{
    private readonly IRepository<Resource> resourceRepository;
    protected readonly IRepository<ResourceDevice> resourceDeviceRepository;
    /// <summary>
    /// Used only by Get, to open a shared data context scope around its projection query.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    protected readonly IResourceFMSSubservice resourceFMSSubservice;
    protected readonly IResourceDeviceReadingSubservice resourceDeviceReadingSubservice;

    public ResourceFMSRestApiService(IRepository<ResourceDevice> resourceDeviceRepository, IResourceFMSSubservice resourceFMSSubservice, IResourceDeviceReadingSubservice resourceDeviceReadingSubservice, IRepository<Resource> resourceRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.resourceFMSSubservice = resourceFMSSubservice;
        this.resourceDeviceReadingSubservice = resourceDeviceReadingSubservice;
        this.resourceRepository = resourceRepository;
        this.dataContextProvider = dataContextProvider;

        this.resourceDeviceRepository = resourceDeviceRepository;
    }

    /// <summary>
    /// The add is only an update, so nothing is created, and a monitoring id that matches no
    /// resource yields a failed result.
    /// </summary>
    public Task<OperationResultContract> AddByMonitoringId(ResourceFMSRestApiContract contract, string monitoringId)
    {
        return UpdateByMonitoringId(contract, monitoringId); // If sender can sent to mission page, then we dont create anything in our system
    }

    public async Task<OperationResultContract> AddByResourceId(ResourceFMSRestApiContract contract, Guid resourceId)
    {
        // This existence check has no DeleteDate condition, unlike the external id lookups below.
        if (!resourceRepository.Any(o => o.Id == resourceId))
            return new OperationResultContract(false, string.Format("Resource with {0}: {1} does not exists in system", nameof(resourceId), resourceId));
        // A mismatch throws InvalidOperationException out of this method instead of returning a
        // failed OperationResultContract.
        await ValidateResourceIdAndMonitoringIdConsistency(contract, resourceId);

        return new OperationResultContract(await UpdateFMSStatus(contract, resourceId), "");
    }

    public async Task<OperationResultContract> AddByResourceExternalId(ResourceFMSRestApiContract contract, string resourceExternalId)
    {
        // Projecting to Guid makes FirstOrDefaultAsync return Guid.Empty when no undeleted
        // resource has this external id, which is what the next line tests.
        var resourceId = await resourceRepository.GetAll().Where(o => o.ExternalId == resourceExternalId && o.DeleteDate == null).Select(o => o.Id).FirstOrDefaultAsync();
        if (resourceId == Guid.Empty)
            return new OperationResultContract(false, "Resource with resourceExternalId: " + resourceExternalId + " does not exists in system");
        await ValidateResourceIdAndMonitoringIdConsistency(contract, resourceId);

        return new OperationResultContract(await UpdateFMSStatus(contract, resourceId), "");
    }

    public async Task<OperationResultContract> UpdateByMonitoringId(ResourceFMSRestApiContract contract, string monitoringId)
    {
        // Several resources can share one monitoring id, so the All set of the result drives the
        // update loop below.
        var resourceIds = await resourceDeviceReadingSubservice.GetResourceIdByMonitoringId(monitoringId);
        if (resourceIds.All.Count == 0)
            return new OperationResultContract(false, "Resource with monitoringId: " + monitoringId + " does not exists in system");

        // This overwrites any monitoring id in the request body with the one from the route, so
        // every update in the loop carries it. No consistency check is needed, because the ids
        // come from this same monitoring id.
        contract.MonitoringId = monitoringId;
        bool success = true;
        // Every resource is updated in turn. A false result marks the whole call as failed without
        // stopping the loop. An exception from the subservice ends the loop and leaves the
        // remaining resources untouched.
        foreach (Guid resourceId in resourceIds.All)
        {
            var res = await UpdateFMSStatus(contract, resourceId);
            if (!res) success = false;
        }
        return new OperationResultContract(success, "");
    }

    public async Task<OperationResultContract> UpdateByResourceId(ResourceFMSRestApiContract contract, Guid resourceId)
    {
        if (!resourceRepository.Any(o => o.Id == resourceId))
            return new OperationResultContract(false, string.Format("Resource with {0}: {1} does not exists in system", nameof(resourceId), resourceId));
        await ValidateResourceIdAndMonitoringIdConsistency(contract, resourceId);

        return new OperationResultContract(await UpdateFMSStatus(contract, resourceId), "");
    }

    public async Task<OperationResultContract> UpdateByResourceExternalId(ResourceFMSRestApiContract contract, string resourceExternalId)
    {
        var resourceId = await resourceRepository.GetAll().Where(o => o.ExternalId == resourceExternalId && o.DeleteDate == null).Select(o => o.Id).FirstOrDefaultAsync();
        if (resourceId == Guid.Empty)
            return new OperationResultContract(false, "Resource with resourceExternalId: " + resourceExternalId + " does not exists in system");
        await ValidateResourceIdAndMonitoringIdConsistency(contract, resourceId);

        return new OperationResultContract(await UpdateFMSStatus(contract, resourceId), "");
    }

    /// <summary>
    /// Nothing is checked when the contract has no monitoring id. Otherwise the given resource must
    /// be among those mapped to it: for example, if the monitoring id maps to {A, B} and resourceId
    /// is C, the method throws.
    /// </summary>
    private async Task ValidateResourceIdAndMonitoringIdConsistency(ResourceFMSRestApiContract contract, Guid resourceId)
    {
        // Sender can send both resourceId and monitoringId, but monitoringId is primary
        if (!contract.MonitoringId.IsNullOrEmpty())
        {
            var monitoringResourceId = await resourceDeviceReadingSubservice.GetResourceIdByMonitoringId(contract.MonitoringId);
            if (!monitoringResourceId.All.Contains(resourceId))
                throw new InvalidOperationException($"Resource with MonitoringId: {contract.MonitoringId} is different than resource with ResourceId: {resourceId}");
        }
    }

    /// <summary>
    /// DateModified takes the sender's ExternalTimestamp rather than the current time. The method
    /// returns true once ChangeFMSStatus completes, so a failure can only surface as an exception.
    /// </summary>
    private async Task<bool> UpdateFMSStatus(ResourceFMSRestApiContract contract, Guid resourceId)
    {
        ChangeResourcesFMSContract changeResourcesFMSContract = new()
        {
            FMSStatus = contract.FMSStatus,
            ResourceId = resourceId,
            Source = ResourceDataSourceEnum.External, // Since we are updating from outside of system
            DateModified = contract.ExternalTimestamp,
            MonitoringId = contract.MonitoringId,
            ResourceMissionStatusEnum = contract.ResourceMissionStatusEnum,
            ResourceWorkingStatusEnum = contract.ResourceWorkingStatusEnum,
            PlannedArrivalDateTime = contract.PlannedArrivalDateTime,
            MissionAssignmentCode = contract.MissionAssignmentCode,

        };
        // During restApi call, resource cannot go to idle status automatically
        await resourceFMSSubservice.ChangeFMSStatus(changeResourcesFMSContract, false);

        return true;
    }

    /// <summary>
    /// Only the single ResouceId is used here, not the All set. The result is null when that id is
    /// missing or no resource matches it, and the returned contract echoes the requested monitoring
    /// id.
    /// </summary>
    public async Task<ResourceFMSRestApiContract> GetByMonitoringId(string monitoringId)
    {
        var resourceIds = await resourceDeviceReadingSubservice.GetResourceIdByMonitoringId(monitoringId);

        if (resourceIds.ResouceId.HasValue)
        {
            var resource = await resourceRepository.GetFirstOrDefaultAsync(x => resourceIds.ResouceId == x.Id);
            if (resource is not null)
                return MapToRestApiContract(resource, monitoringId);
        }

        return null;
    }

    public async Task<List<ResourceFMSRestApiContract>> Get(ResourceFMSFilterModel filter)
    {
        // The query is materialized by ToList inside the using block, so the shared scope stays
        // open while the database is read.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // Held in a local so the query can use it as the fallback status when a resource has
            // no FMSStatusEnum.
            FMSResourceStatusEnum fmsDefault = FMSResourceStatusEnum.Status2;

            // Each resource takes the monitoring id of its first device, or null if it has no
            // devices. The timestamp falls back to DateCreated when FMSStatusDate is null.
            return resourceRepository.GetAll().Include(x => x.ResourceDevices).Select(x => new ResourceFMSRestApiContract
            {
                MonitoringId = x.ResourceDevices.FirstOrDefault() != null
                                                            ? x.ResourceDevices.FirstOrDefault().MonitoringId
                                                            : null,
                ResourceId = x.Id,
                ExternalTimestamp = (x.FMSStatusDate ?? x.DateCreated),
                FMSStatus = x.FMSStatusEnum ?? fmsDefault
            }).ToList();
        }
    }

    public async Task<ResourceFMSRestApiContract> GetByResourceId(Guid resourceId)
    {
        // Devices are included so the monitoring id of the first device can be read. Null is
        // returned when no resource has this id.
        var resource = await resourceRepository.GetMany(x => resourceId == x.Id).Include(x => x.ResourceDevices).FirstOrDefaultAsync();
        if (resource is not null)
            return MapToRestApiContract(resource, resource.ResourceDevices?.FirstOrDefault()?.MonitoringId);

        return null;
    }

    public async Task<ResourceFMSRestApiContract> GetByResourceExternalId(string resourceExternalId)
    {
        // There is no DeleteDate filter here. With no match, FirstOrDefaultAsync gives Guid.Empty,
        // and GetByResourceId then looks up that value.
        var resourceId = resourceRepository.GetAll().Where(o => o.ExternalId == resourceExternalId).Select(o => o.Id);

        return await GetByResourceId(await resourceId.FirstOrDefaultAsync());
    }

    /// <summary>
    /// A null FMSStatusEnum maps to the enum's zero value, not to the Status2 fallback used by Get.
    /// The timestamp falls back to DateCreated in the same way as in Get.
    /// </summary>
    private static ResourceFMSRestApiContract MapToRestApiContract(Resource resource, string? monitoringId)
    {
        return new ResourceFMSRestApiContract
        {
            ResourceId = resource.Id,
            ExternalTimestamp = resource.FMSStatusDate ?? resource.DateCreated,
            FMSStatus = resource.FMSStatusEnum ?? default,
            MonitoringId = monitoringId
        };
    }
}
