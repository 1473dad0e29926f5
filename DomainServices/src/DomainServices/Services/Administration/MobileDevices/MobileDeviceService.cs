/*
 * Manages mobile device records. Add and Edit run inside a transaction scope: they copy the
 * contract fields onto the entity and sync its department and resource links through
 * UpdateDepartments and UpdateResources, then save the entity and commit. DeleteMany soft-deletes
 * devices by stamping DeleteDate. The query methods list devices, check whether an IMEI or UDID is
 * already taken, and build the form data. GetEditForm reuses GetForm, and reuses GetDeviceById so
 * the device arrives with its link collections loaded.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MobileDevices;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.MobileDevices;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.MobileDevices;

public class MobileDeviceService : IMobileDeviceService
{
    private readonly IRepository<MobileDevice> mobileDeviceRepository;
    private readonly IRepository<DepartmentStation> departmentStationRepository;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<MobileDeviceDepartment> mobileDeviceDepartmentRepository;
    private readonly IRepository<MobileDeviceResource> mobileDeviceResourceRepository;
    private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public MobileDeviceService(IRepository<MobileDevice> mobileDeviceRepository,
        IRepository<DepartmentStation> departmentStationRepository,
        IRepository<Resource> resourceRepository,
        IRepository<MobileDeviceDepartment> mobileDeviceDepartmentRepository,
        IRepository<MobileDeviceResource> mobileDeviceResourceRepository,
        ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.mobileDeviceRepository = mobileDeviceRepository;
        this.departmentStationRepository = departmentStationRepository;
        this.resourceRepository = resourceRepository;
        this.mobileDeviceDepartmentRepository = mobileDeviceDepartmentRepository;
        this.mobileDeviceResourceRepository = mobileDeviceResourceRepository;
        this.treeBuilderService = treeBuilderService;
        this.dataContextProvider = dataContextProvider;
    }

    public async Task<AddOperationResultContract> Add(MobileDeviceAddEditContract addContract)
    {
        // The scope is disposed by await using, and CommitAsync is the last step, so an exception
        // in any earlier repository call skips the commit.
        await using var scope = dataContextProvider.CreateTransactionScope();

        var device = new MobileDevice()
        {
            Imei = addContract.Imei,
            IsActive = addContract.IsActive,
            Udid = addContract.Udid,
            Name = addContract.Name,
            ExternalId = addContract.ExternalId,
            SyncTimestamp = addContract.SyncTimeStamp
        };

        // A caller-supplied id is kept on the new entity; without one, Id keeps whatever value the
        // entity or repository assigns.
        if (addContract.Id.HasValue)
        {
            device.Id = addContract.Id.Value;
        }

        // The device is added before its links are built, and UpdateAsync then saves the links
        // appended afterwards. If the new entity's collections are null, the diff helpers treat
        // them as empty and add every requested id.
        await this.mobileDeviceRepository.AddAsync(device);
        await this.UpdateDepartments(addContract, device);
        await this.UpdateResources(addContract, device);
        await this.mobileDeviceRepository.UpdateAsync(device);

        await scope.CommitAsync();

        return new AddOperationResultContract(device.Id, true);
    }

    public async Task<OperationResultContract> Edit(MobileDeviceAddEditContract editContract)
    {
        // Edit needs the id to load the stored device, so a missing id throws before the
        // transaction scope is opened.
        if (!editContract.Id.HasValue)
        {
            throw new ArgumentNullException(nameof(editContract.Id));
        }

        await using var scope = dataContextProvider.CreateTransactionScope();

        // The device is loaded with Departments and Resources so the diff helpers compare the
        // request against the links already stored.
        var deviceEntity = await this.GetDeviceById(editContract.Id.Value);
        deviceEntity.Imei = editContract.Imei;
        deviceEntity.IsActive = editContract.IsActive;
        deviceEntity.Udid = editContract.Udid;
        deviceEntity.Name = editContract.Name;
        deviceEntity.ExternalId = editContract.ExternalId;
        // SyncTimestamp is overwritten only when a value is supplied, while the other fields are
        // overwritten even with null. A contract built by GetEditForm leaves it unset, so the
        // stored timestamp survives an edit.
        if (editContract.SyncTimeStamp.HasValue)
            deviceEntity.SyncTimestamp = editContract.SyncTimeStamp;
        await this.UpdateDepartments(editContract, deviceEntity);
        await this.UpdateResources(editContract, deviceEntity);
        await this.mobileDeviceRepository.UpdateAsync(deviceEntity);

        await scope.CommitAsync();
        return new OperationResultContract(true);
    }

    private async Task<MobileDevice> GetDeviceById(Guid id)
    {
        return await this.mobileDeviceRepository.GetSingleByIdAsync(id, [
            nameof(MobileDevice.Departments),
            nameof(MobileDevice.Resources)
        ]);
    }

    /// <summary>
    /// The requested department ids are diffed against the current links. Example: stored {A, B}
    /// and requested {B, C} adds C, deletes A and leaves B untouched. The queries are lazy, so a
    /// link added earlier in the loop is seen by later Contains checks. When the collection already
    /// existed, this means a duplicated requested id is added only once.
    /// </summary>
    private async Task UpdateDepartments(MobileDeviceAddEditContract editContract, MobileDevice dbDevice)
    {
        var existingDepartmentIds = dbDevice.Departments?.Select(x => x.DepartmentStationId);

        var departmentsToAdd = existingDepartmentIds != null
            ? editContract.DepartmentIds.Where(x => !existingDepartmentIds.Contains(x))
            : editContract.DepartmentIds;

        // This query is evaluated only after the loop adds new links. The new links hold requested
        // ids, so they are never selected for deletion.
        var departmentsToDelete = dbDevice.Departments?.Where(x => !editContract.DepartmentIds.Contains(x.DepartmentStationId));

        foreach (var department in departmentsToAdd)
        {
            // The list is created on the first addition if the device has none, so an empty
            // request never creates one.
            dbDevice.Departments ??= new List<MobileDeviceDepartment>();
            dbDevice.Departments.Add(new MobileDeviceDepartment
            {
                Device = dbDevice,
                DepartmentStationId = department
            });
        }

        // Removed links are deleted through their own repository rather than removed from the
        // navigation collection.
        if (departmentsToDelete?.Any() == true)
        {
            await this.mobileDeviceDepartmentRepository.DeleteRangeAsync(departmentsToDelete);
        }
    }


    /// <summary>
    /// This mirrors UpdateDepartments for resource links. Example: stored {R1} and requested {R1,
    /// R2} adds only R2 and deletes nothing.
    /// </summary>
    private async Task UpdateResources(MobileDeviceAddEditContract editContract, MobileDevice dbDevice)
    {
        var existingResourceIds = dbDevice.Resources?.Select(x => x.ResourceId);

        var resourceIds = existingResourceIds != null
            ? editContract.ResourceIds.Where(x => !existingResourceIds.Contains(x))
            : editContract.ResourceIds;

        var resourcesToDelete = dbDevice.Resources?.Where(x => !editContract.ResourceIds.Contains(x.ResourceId));

        foreach (var resourceId in resourceIds)
        {
            dbDevice.Resources ??= new List<MobileDeviceResource>();
            dbDevice.Resources.Add(new MobileDeviceResource
            {
                Device = dbDevice,
                ResourceId = resourceId
            });
        }

        if (resourcesToDelete?.Any() == true)
        {
            await this.mobileDeviceResourceRepository.DeleteRangeAsync(resourcesToDelete);
        }
    }

    /// <summary>
    /// This is a soft delete: every matched device gets the same UTC timestamp. Unknown ids are
    /// ignored, and the result is success even when nothing matched.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract)
    {
        var devices = await this.mobileDeviceRepository.GetMany(a => deleteContract.Ids.Contains(a.Id)).ToListAsync();
        if (devices.Any())
        {
            var deleteDate = DateTime.UtcNow;
            devices.ForEach(d => d.DeleteDate = deleteDate);
            await this.mobileDeviceRepository.UpdateRangeAsync(devices);
        }

        return new OperationResultContract(true);
    }

    /// <summary>
    /// Only Id and Udid are projected, without tracking. There is no DeleteDate filter, so
    /// soft-deleted devices are included.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var devices = await this.mobileDeviceRepository.GetAll().AsNoTracking()
            .Select(x => new { x.Id, x.Udid }).ToListAsync();
        return devices.Select(x => new UniqueValueContract(x.Id, new List<string>() { x.Udid })).ToList();
    }

    /// <summary>
    /// Soft-deleted devices are excluded. Department and resource names are projected through the
    /// link navigations inside the query.
    /// </summary>
    public async Task<List<MobileDeviceContract>> GetAll()
    {
        return await this.mobileDeviceRepository.GetAll().Where(d => d.DeleteDate == null)
            .OrderBy(x => x.Name)
            .Select(x => new MobileDeviceContract()
            {
                Id = x.Id,
                Imei = x.Imei,
                Name = x.Name,
                IsActive = x.IsActive,
                Udid = x.Udid,
                DepartmentNames = x.Departments.Select(x => x.DepartmentStation.Name).ToList(),
                ResourceNames = x.Resources.Select(x => x.Resource.Name).ToList()
            }).ToListAsync();
    }

    /// <summary>
    /// The input is trimmed before matching, and Guid.Empty from FirstOrDefaultAsync means no
    /// device matched. excludeId lets a device keep its own IMEI while being edited. Example: if
    /// device X holds "123", (" 123 ", X) returns false and (" 123 ", null) returns true.
    /// Soft-deleted devices also count.
    /// </summary>
    public async Task<bool> GetImeiExists(string imei, Guid? excludeId)
    {
        var imeiTrimmed = imei.Trim();
        var result = await this.mobileDeviceRepository
            .GetMany(x => x.Imei == imeiTrimmed)
            .Select(x => x.Id)
            .FirstOrDefaultAsync();

        if (result == Guid.Empty || result == excludeId)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// This uses the same trimming, Guid.Empty and excludeId rules as GetImeiExists, applied to
    /// UDID.
    /// </summary>
    public async Task<bool> GetUdidExists(string udid, Guid? excludeId)
    {
        var udidTrimmed = udid.Trim();
        var result = await this.mobileDeviceRepository
            .GetMany(x => x.Udid == udidTrimmed)
            .Select(x => x.Id)
            .FirstOrDefaultAsync();

        if (result == Guid.Empty || result == excludeId)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Non-deleted departments are loaded in one synchronous query and passed to the tree builder.
    /// Resources are limited to non-deleted ones with no GroupingResourceId and projected to id and
    /// name.
    /// </summary>
    public async Task<MobileDeviceFormContract> GetForm()
    {
        var departments = this.departmentStationRepository
            .GetMany(e => e.DeleteDate == null)
            .ToList();
        var departmentsTree = this.treeBuilderService.Build(departments);

        var resources = await this.resourceRepository.GetMany(d => d.DeleteDate == null &&
                                                                   d.GroupingResourceId == null)
            .Select(x => new BaseEntityContract()
            {
                Id = x.Id,
                Name = x.Name
            }).ToListAsync();
        return new MobileDeviceFormContract
        {
            Departments = departmentsTree,
            Resources = resources
        };
    }

    public async Task<MobileDeviceFormContract> GetEditForm(Guid id)
    {
        var form = await this.GetForm();
        // GetDeviceById includes both link collections, so the id lists below come from the loaded
        // links.
        var device = await this.GetDeviceById(id);

        form.Device = new MobileDeviceAddEditContract
        {
            Id = device.Id,
            Imei = device.Imei,
            IsActive = device.IsActive,
            Name = device.Name,
            Udid = device.Udid,
            ResourceIds = device.Resources.Select(x => x.ResourceId).ToList(),
            DepartmentIds = device.Departments.Select(x => x.DepartmentStationId).ToList()
        };

        return form;
    }
}
