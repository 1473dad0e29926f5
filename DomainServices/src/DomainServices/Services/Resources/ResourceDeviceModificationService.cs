/*
 * Reconciles stored ResourceDevice rows, keyed by MonitoringId, and MissionResourceDevice rows
 * with incoming device contracts. The bulk create paths load all matching stored devices in one
 * query, let PrepareDevicesToCreate sort each contract into an add list or an update list, then
 * write both lists in batches. The predefined upsert first reconciles the devices already linked
 * to the resource, then links or creates the leftover contracts one at a time according to their
 * ConnectionType. The mission upsert deletes stale mission devices before adding missing ones, and
 * the Clear methods null one link column inside a transaction that is committed at the end.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Resources;

public class ResourceDeviceModificationService : IResourceDeviceModificationService
{
    private readonly IRepository<ResourceDevice> resourceDeviceRepository;
    private readonly IRepository<MissionResourceDevice> missionResourceDeviceRepository;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    /// <summary>
    /// Its CheckIfInHandlerScope result relaxes the duplicate MonitoringId rule, so inside a
    /// synchronization handler a device can be moved from another resource to this one.
    /// </summary>
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public ResourceDeviceModificationService(
        IRepository<ResourceDevice> resourceDeviceRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IRepository<MissionResourceDevice> missionResourceDeviceRepository)
    {
        this.resourceDeviceRepository = resourceDeviceRepository;
        this.dataContextProvider = dataContextProvider;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        this.missionResourceDeviceRepository = missionResourceDeviceRepository;
    }

    /// <summary>
    /// Takes contracts grouped by resource id and loads the stored devices for all MonitoringIds of
    /// all groups in one query; ToDictionaryAsync keys them by MonitoringId, so stored
    /// MonitoringIds must be unique for it to succeed.
    /// </summary>
    public async Task CreateResourceDevices(Dictionary<Guid, List<ResourceDeviceContract>> resourceDevicesDictionary)
    {
        var monitoringIds = resourceDevicesDictionary.Values.SelectMany(x => x.Select(d => d.MonitoringId)).ToArray();

        List<ResourceDevice> resourceDevicesToUpdate = new List<ResourceDevice>();
        List<ResourceDevice> resourceDevicesToAdd = new List<ResourceDevice>();

        var dbDevices = await resourceDeviceRepository.GetAll()
                           .Where(d => monitoringIds.Contains(d.MonitoringId))
                           .ToDictionaryAsync(d => d.MonitoringId);

        // Every group is checked against the same dbDevices, and PrepareDevicesToCreate changes
        // those entries in place, so later groups see earlier assignments: if M1 is listed under A
        // and then B outside a handler scope, A sets its ResourceId to A and B then throws the
        // duplicate error.
        foreach (KeyValuePair<Guid, List<ResourceDeviceContract>> keyValuePair in resourceDevicesDictionary)
        {
            PrepareDevicesToCreate(keyValuePair.Value, dbDevices, keyValuePair.Key, resourceDevicesToUpdate, resourceDevicesToAdd);
        }

        // Nothing is written until every group has been prepared, so a validation error thrown
        // during preparation leaves the store untouched.
        await resourceDeviceRepository.AddRangeAsync(resourceDevicesToAdd);
        await resourceDeviceRepository.UpdateRangeAsync(resourceDevicesToUpdate);
    }

    public async Task CreateResourceDevices(Guid resourceId, IEnumerable<ResourceDeviceContract> devices)
    {
        var monitoringIds = devices.Select(d => d.MonitoringId).ToArray();

        // Copied into a List because PrepareDevicesToCreate takes one; the copy also keeps the
        // enumerable from being enumerated again.
        List<ResourceDeviceContract> resourceDevicesContractsToAdd = devices.ToList();

        List<ResourceDevice> resourceDevicesToUpdate = new List<ResourceDevice>();
        List<ResourceDevice> resourceDevicesToAdd = new List<ResourceDevice>();

        // All stored devices are looked up, so a MonitoringId held by another resource is found
        // here and checked against this resource.
        var dbDevices = await resourceDeviceRepository.GetAll()
                           .Where(d => monitoringIds.Contains(d.MonitoringId))
                           .ToDictionaryAsync(d => d.MonitoringId);

        PrepareDevicesToCreate(resourceDevicesContractsToAdd, dbDevices, resourceId, resourceDevicesToUpdate, resourceDevicesToAdd);
        await resourceDeviceRepository.AddRangeAsync(resourceDevicesToAdd);
        await resourceDeviceRepository.UpdateRangeAsync(resourceDevicesToUpdate);
    }

    /// <summary>
    /// A null list leaves the resource's devices as they are, while an empty list unlinks every
    /// device linked to the resource, because each stored device then has no matching contract.
    /// </summary>
    public async Task UpsertPredefinedResourceDevices(Guid resourceId, List<ResourceDeviceContract>? devices, DateTime? dateModified = null)
    {
        if (devices == null)
        {
            return;
        }

        // 1. Reconcile existing devices, update them in place, and get a list of NEW devices to add
        List<ResourceDeviceContract> newDevices = await UpdateExistingAndGetNewDevices(resourceId, devices);

        // 2. Assign any remaining new devices to the resource
        await AssignDevicesToResource(resourceId, newDevices, dateModified);
    }

    /// <summary>
    /// Sorts each contract into resourceDevicesToAdd or resourceDevicesToUpdate by comparing it
    /// with the stored device of the same MonitoringId; matched stored devices are changed in place
    /// before being queued.
    /// </summary>
    private void PrepareDevicesToCreate(List<ResourceDeviceContract> devices, Dictionary<string, ResourceDevice> dbDevices,
                                        Guid resourceId,
                                        List<ResourceDevice> resourceDevicesToUpdate,
                                        List<ResourceDevice> resourceDevicesToAdd)
    {
        foreach (ResourceDeviceContract device in devices)
        {
            // Contracts without a MonitoringId cannot be matched or stored and are dropped.
            if (string.IsNullOrEmpty(device.MonitoringId))
            {
                continue;
            }

            dbDevices.TryGetValue(device.MonitoringId, out ResourceDevice? dbDevice);

            if (dbDevice != null)
            {
                // A device held by a different resource may only change hands inside a
                // synchronization handler scope; otherwise the whole call fails with a translated
                // validation error on MonitoringId.
                if (dbDevice.ResourceId != null && dbDevice.ResourceId != resourceId
                                                && !synchronizationHandlerScopeProvider.CheckIfInHandlerScope())
                {
                    throw new ValidationErrorException(new ValidationError
                    {
                        MemberName = nameof(ResourceDeviceContract.MonitoringId),
                        ClientMessage = new TranslatedClientMessage("Resource_Add_DuplicatedMonitoringId_ValidationMessage")
                    });
                }

                // Already linked to this resource with the same OPTA, so there is nothing to
                // write.
                if (dbDevice.ResourceId == resourceId && dbDevice.MonitoringId == device.MonitoringId && dbDevice.OPTA == device.OPTA)
                {
                    continue;
                }

                // Reached only when the device is unowned, already on this resource, or inside a
                // handler scope, so the device is taken over with the contract's OPTA.
                if (dbDevice.ResourceId == null || dbDevice.ResourceId == resourceId || synchronizationHandlerScopeProvider.CheckIfInHandlerScope())
                {
                    dbDevice.ResourceId = resourceId;
                    dbDevice.OPTA = device.OPTA;
                    resourceDevicesToUpdate.Add(dbDevice);

                    continue;
                }
            }
            else
            {
                // New device is linked directly to the resource; the contract Id is used when
                // given, otherwise the Id stays as the constructor leaves it.
                var newDevice = new ResourceDevice(device.MonitoringId) { ResourceId = resourceId, OPTA = device.OPTA };

                if (device.Id.HasValue)
                {
                    newDevice.Id = device.Id.Value;
                }

                resourceDevicesToAdd.Add(newDevice);
            }
        }
    }

    /// <summary>
    /// Handles contracts that matched no device already linked to the resource, looking each one up
    /// by MonitoringId across all resources with a query per device; dateCreated stamps
    /// DateModified on existing rows and DateCreated on new ones.
    /// </summary>
    private async Task AssignDevicesToResource(Guid resourceId, List<ResourceDeviceContract>? devices, DateTime? dateCreated = null)
    {
        if (devices == null || !devices.Any())
        {
            return;
        }

        foreach (var device in devices)
        {
            if (string.IsNullOrEmpty(device.MonitoringId))
            {
                continue;
            }

            var dbDevice = await resourceDeviceRepository.GetFirstOrDefaultAsync(d => d.MonitoringId == device.MonitoringId);

            if (dbDevice != null)
            {
                // A null ConnectionType is treated as a plain ResourceId link.
                switch (device.ConnectionType ?? ResourceDeviceConnectionType.ResourceId)
                {
                    // A grouping link is added alongside any existing ResourceId or
                    // SingleMissionResourceId link, which are left unchanged.
                    case ResourceDeviceConnectionType.GroupingResourceId:
                        dbDevice.GroupingResourceId = resourceId;
                        break;
                    // A direct link clears any single mission and grouping link, leaving the
                    // device attached by ResourceId alone.
                    case ResourceDeviceConnectionType.ResourceId:
                        if (dbDevice.SingleMissionResourceId != null)
                        {
                            dbDevice.SingleMissionResourceId = null;
                        }

                        if (dbDevice.GroupingResourceId != null)
                        {
                            dbDevice.GroupingResourceId = null;
                        }

                        dbDevice.ResourceId = resourceId;
                        break;
                    // A single mission link clears the grouping link but keeps any existing
                    // ResourceId.
                    case ResourceDeviceConnectionType.SingleMissionResourceId:
                        if (dbDevice.GroupingResourceId != null)
                        {
                            dbDevice.GroupingResourceId = null;
                        }

                        dbDevice.SingleMissionResourceId = resourceId;
                        break;
                }

                dbDevice.OPTA = device.OPTA;
                dbDevice.DateModified = dateCreated ?? DateTime.UtcNow;
                await resourceDeviceRepository.UpdateAsync(dbDevice);
            }
            else
            {
                // A device not yet stored is always created with a ResourceId link, whatever
                // ConnectionType the contract carries.
                var newResourceDevice = new ResourceDevice(device.MonitoringId)
                {
                    Id = device.Id ?? Guid.NewGuid(), OPTA = device.OPTA, ResourceId = resourceId,
                    DateCreated = dateCreated ?? DateTime.UtcNow
                };
                var newDeviceId = await resourceDeviceRepository.AddAsync(newResourceDevice);

                // The stored id is written back onto the contract so the caller's list holds the
                // ids of created devices.
                device.Id = newDeviceId;
            }
        }
    }

    /// <summary>
    /// Deletion runs before creation so the stale check compares against the incoming list, not
    /// against rows this call has just added.
    /// </summary>
    public async Task UpsertMissionResourceDevices(Guid missionResourceId, List<MissionResourceDeviceContract>? devices)
    {
        if (devices == null)
        {
            return;
        }

        await DeleteStaleMissionDevices(missionResourceId, devices);

        await CreateMissionResourceDevices(missionResourceId, devices);
    }

    /// <summary>
    /// Adds a mission device for each MonitoringId not yet stored under this mission resource;
    /// existing pairs are skipped, so their OPTA is not updated.
    /// </summary>
    private async Task CreateMissionResourceDevices(Guid missionResourceId, List<MissionResourceDeviceContract> devices)
    {
        foreach (MissionResourceDeviceContract device in devices)
        {
            if (string.IsNullOrEmpty(device.MonitoringId))
            {
                continue;
            }

            var dbDevice =
                await missionResourceDeviceRepository.GetFirstOrDefaultAsync(m => m.MonitoringId == device.MonitoringId &&
                                                                                  m.MissionResourceId == missionResourceId);

            if (dbDevice != null)
            {
                continue;
            }

            var newDevice = new MissionResourceDevice()
                { MissionResourceId = missionResourceId, OPTA = device.OPTA, DateCreated = DateTime.UtcNow, MonitoringId = device.MonitoringId };
            await missionResourceDeviceRepository.AddAsync(newDevice);
        }
    }

    /// <summary>
    /// Example: devices M1 and M2 are linked to the resource and M2 and M3 arrive; M1 is unlinked,
    /// M2 has its OPTA updated only if it differs, and the returned list holds only M3.
    /// </summary>
    private async Task<List<ResourceDeviceContract>> UpdateExistingAndGetNewDevices(Guid resourceId, List<ResourceDeviceContract> devices)
    {
        // Working copy, so removing matched contracts does not change the caller's list.
        List<ResourceDeviceContract> devicesToProcess = devices.ToList();
        // Uses all three link columns, so a device linked by grouping or single mission also
        // counts as belonging to the resource.
        var existingDevices = await GetResourceDevicesByResourceId(resourceId).ToListAsync();

        foreach (var dbDevice in existingDevices)
        {
            // Only the first contract with a MonitoringId is removed per stored device, so a
            // repeated contract stays in the returned list and is processed again by
            // AssignDevicesToResource.
            var matchingDevice = devicesToProcess.FirstOrDefault(d => d.MonitoringId == dbDevice.MonitoringId);

            if (matchingDevice != null)
            {
                if (dbDevice.OPTA != matchingDevice.OPTA)
                {
                    dbDevice.OPTA = matchingDevice.OPTA;
                    await resourceDeviceRepository.UpdateSinglePropertyAsync(dbDevice, d => d.OPTA);
                }

                devicesToProcess.Remove(matchingDevice);
            }
            else
            {
                await RemoveDeviceAssociation(resourceId, dbDevice);
            }
        }

        return devicesToProcess;
    }

    /// <summary>
    /// Every mission device of this mission resource whose MonitoringId is absent from the incoming
    /// list is deleted; an empty list deletes them all.
    /// </summary>
    private async Task DeleteStaleMissionDevices(Guid missionResourceId, List<MissionResourceDeviceContract> devices)
    {
        var monitoringIds = devices.Select(x => x.MonitoringId).ToList();

        // Materialized before the loop so deleting rows does not run while the query is still
        // being enumerated.
        var devicesForDeletion = missionResourceDeviceRepository.GetMany(x => x.MissionResourceId == missionResourceId
                                                                              && !monitoringIds.Contains(x.MonitoringId)).ToList();

        foreach (var device in devicesForDeletion)
        {
            await missionResourceDeviceRepository.DeleteAsync(device);
        }
    }

    /// <summary>
    /// Looks the device up by MonitoringId across all resources; a missing device is created with
    /// no resource link, an existing one has only its OPTA updated, and the device id is returned
    /// either way.
    /// </summary>
    public async Task<Guid> UpsertResourceDevice(ResourceDeviceContract device)
    {
        var dbDevice = await GetDeviceByMonitoringId(device.MonitoringId);

        if (dbDevice == null)
        {
            return await AddDevice(device);
        }

        if (dbDevice.OPTA != device.OPTA)
        {
            dbDevice.OPTA = device.OPTA;
            await resourceDeviceRepository.UpdateSinglePropertyAsync(dbDevice, d => d.OPTA);
        }

        return dbDevice.Id;
    }

    /// <summary>
    /// Unlinks every device from the grouping resource inside one transaction, stamping all of them
    /// with the same DateModified.
    /// </summary>
    public async Task ClearGroupingAssign(Guid groupingResourceId, DateTime? dateModified = null)
    {
        await using IDbContextTransaction scope = this.dataContextProvider.CreateTransactionScope();

        var resourceDevices = await resourceDeviceRepository.GetAll().Where(f => f.GroupingResourceId == groupingResourceId)
                                                            .ToListAsync();

        var modified = dateModified ?? DateTime.UtcNow;

        // With no matching devices no update is issued, but the empty transaction is still
        // committed.
        if (resourceDevices.Any())
        {
            foreach (var device in resourceDevices)
            {
                device.GroupingResourceId = null;
                device.DateModified = modified;
            }

            await resourceDeviceRepository.UpdateRangeAsync(resourceDevices);
        }

        await scope.CommitAsync();
    }

    /// <summary>
    /// Same as ClearGroupingAssign but for the single mission link; the ResourceId and grouping
    /// links are kept.
    /// </summary>
    public async Task ClearSingleMissionResourceAssign(Guid singleMissionResourceId, DateTime? dateModified = null)
    {
        await using IDbContextTransaction scope = this.dataContextProvider.CreateTransactionScope();

        var resourceDevices = await resourceDeviceRepository.GetAll().Where(f => f.SingleMissionResourceId == singleMissionResourceId)
                                                            .ToListAsync();

        var modified = dateModified ?? DateTime.UtcNow;

        if (resourceDevices.Any())
        {
            foreach (var device in resourceDevices)
            {
                device.SingleMissionResourceId = null;
                device.DateModified = modified;
            }

            await resourceDeviceRepository.UpdateRangeAsync(resourceDevices);
        }

        await scope.CommitAsync();
    }

    /// <summary>
    /// Unlike the other Clear methods this one leaves DateModified unchanged.
    /// </summary>
    public async Task ClearResourceAssign(Guid resourceId)
    {
        await using IDbContextTransaction scope = this.dataContextProvider.CreateTransactionScope();

        var resourceDevices = await resourceDeviceRepository.GetAll().Where(f => f.ResourceId == resourceId)
                                                            .ToListAsync();
        if (resourceDevices.Any())
        {
            foreach (var device in resourceDevices)
            {
                device.ResourceId = null;
            }

            await resourceDeviceRepository.UpdateRangeAsync(resourceDevices);
        }

        await scope.CommitAsync();
    }

    private async Task<ResourceDevice?> GetDeviceByMonitoringId(string monitoringId)
    {
        return await resourceDeviceRepository.GetFirstOrDefaultAsync(d => d.MonitoringId == monitoringId);
    }

    /// <summary>
    /// Returns devices linked to the id through any of the three link columns, unexecuted, so
    /// callers can add further query steps.
    /// </summary>
    private IQueryable<ResourceDevice> GetResourceDevicesByResourceId(Guid resourceId)
    {
        return resourceDeviceRepository.GetAll().Where(f =>
            f.ResourceId == resourceId || f.SingleMissionResourceId == resourceId || f.GroupingResourceId == resourceId);
    }

    /// <summary>
    /// Creates a device with no resource link; the fresh Guid is replaced by the contract Id when
    /// one is given, and the id returned by the repository is written back to the contract.
    /// </summary>
    private async Task<Guid> AddDevice(ResourceDeviceContract device)
    {
        var newDevice = new ResourceDevice(device.MonitoringId) { Id = Guid.NewGuid(), OPTA = device.OPTA };

        if (device.Id.HasValue)
        {
            newDevice.Id = device.Id.Value;
        }

        var deviceId = await resourceDeviceRepository.AddAsync(newDevice);

        device.Id = deviceId;
        return deviceId;
    }

    /// <summary>
    /// Clears only the first column that matches, in the order ResourceId, SingleMissionResourceId,
    /// GroupingResourceId; a device with both ResourceId and GroupingResourceId equal to resourceId
    /// keeps its grouping link.
    /// </summary>
    private async Task RemoveDeviceAssociation(Guid resourceId, ResourceDevice dbDevice)
    {
        if (dbDevice.ResourceId == resourceId)
        {
            dbDevice.ResourceId = null;
        }
        else if (dbDevice.SingleMissionResourceId == resourceId)
        {
            dbDevice.SingleMissionResourceId = null;
        }
        else if (dbDevice.GroupingResourceId == resourceId)
        {
            dbDevice.GroupingResourceId = null;
        }

        await resourceDeviceRepository.UpdateAsync(dbDevice);
    }
}
