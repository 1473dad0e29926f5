/*
 * Serves mobile devices to the REST API. Reads go straight to the device repository as a projected
 * query, while writes are mapped into an add/edit contract and handed to the domain device
 * service. All three read methods share GetMobileDevicesQuery, which applies the optional id and
 * external-id filters and projects each device with its resource and department station ids. The
 * callers only decide whether to materialise a list or a single record. Add and Update reject a
 * null body before any mapping.
 */
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MobileDevices;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.MobileDevices;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services
{
    public class MobileDeviceRestApiService : IMobileDeviceRestApiService
    {
        /// <summary>
        /// Handles all writes; reads in this class never go through it.
        /// </summary>
        private readonly IMobileDeviceService mobileDeviceService;
        /// <summary>
        /// Source of every read query and of the external-id uniqueness check.
        /// </summary>
        private readonly IRepository<MobileDevice> mobileDeviceRepository;

        public MobileDeviceRestApiService(IMobileDeviceService mobileDeviceService,
            IRepository<MobileDevice> mobileDeviceRepository)
        {
            this.mobileDeviceService = mobileDeviceService;
            this.mobileDeviceRepository = mobileDeviceRepository;
        }

        /// <summary>
        /// No filters are passed, so every device in the repository is returned.
        /// </summary>
        public async Task<List<MobileDeviceRestApiContract>> Get()
        {
            return await GetMobileDevices();
        }

        public async Task<MobileDeviceRestApiContract> Get(Guid id)
        {
            var mobileDevices = GetMobileDevicesQuery(id);

            // Yields null when no device has this id rather than throwing.
            return await mobileDevices.FirstOrDefaultAsync();
        }

        public async Task<MobileDeviceRestApiContract> GetByExternalId(string externalId)
        {
            // default here is a null Guid?, so only the external-id filter can apply; a null or
            // empty externalId adds no filter at all.
            var devices = GetMobileDevicesQuery(default, externalId);

            return await devices.FirstOrDefaultAsync();
        }

        public async Task<AddOperationResultContract> Add(MobileDeviceRestApiContract contract)
        {
            if (contract == null)
            {
                // A null body fails with an empty id instead of reaching the domain service.
                return new AddOperationResultContract(Guid.Empty, false, "Missing contract");
            }

            // Null id lists become empty lists, so the service always receives collections;
            // DepartmentStationIds feeds DepartmentIds.
            return await mobileDeviceService.Add(new MobileDeviceAddEditContract
            {
                Id = contract.Id,
                ExternalId = contract.ExternalId,
                Imei = contract.Imei,
                Name = contract.Name,
                Udid = contract.Udid,
                IsActive = contract.IsActive,
                SyncTimeStamp = contract.SyncTimestamp,
                DepartmentIds = contract.DepartmentStationIds ?? new List<Guid>(),
                ResourceIds = contract.ResourceIds ?? new List<Guid>()
            });
        }

        public async Task<OperationResultContract> Update(Guid id, MobileDeviceRestApiContract contract)
        {
            if (contract == null)
            {
                return new OperationResultContract(false, "Missing contract");
            }

            // The id comes from the argument, not the body, and ExternalId is not copied, so the
            // edit contract carries none.
            return await mobileDeviceService.Edit(new MobileDeviceAddEditContract
            {
                Id = id,
                Imei = contract.Imei,
                Name = contract.Name,
                Udid = contract.Udid,
                IsActive = contract.IsActive,
                SyncTimeStamp = contract.SyncTimestamp,
                DepartmentIds = contract.DepartmentStationIds ?? new List<Guid>(),
                ResourceIds = contract.ResourceIds ?? new List<Guid>()
            });
        }

        private async Task<List<MobileDeviceRestApiContract>> GetMobileDevices(Guid? id = null, string? externalId = null)
        {
            var mobileDevices = GetMobileDevicesQuery(id, externalId);

            return await mobileDevices.ToListAsync();
        }

        /// <summary>
        /// Returns an unexecuted query so callers choose how to run it; when both filters are
        /// given, a device must match both. The resource and department station id lists are built
        /// inside the projection, so they are part of the same query.
        /// </summary>
        private IQueryable<MobileDeviceRestApiContract> GetMobileDevicesQuery(Guid? id = null, string? externalId = null)
        {
            var mobileDevices = mobileDeviceRepository.GetAll();
            if (id.HasValue)
            {
                mobileDevices = mobileDevices.Where(m => m.Id == id);
            }
            if (!string.IsNullOrEmpty(externalId))
            {
                mobileDevices = mobileDevices.Where(m => m.ExternalId == externalId);
            }

            return mobileDevices
                .Select(o => new MobileDeviceRestApiContract()
                {
                    ExternalId = o.ExternalId,
                    Id = o.Id,
                    Name = o.Name,
                    Imei = o.Imei,
                    IsActive = o.IsActive,
                    Udid = o.Udid,
                    ResourceIds = o.Resources.Select(x => x.ResourceId).ToList(),
                    DepartmentStationIds = o.Departments.Select(x => x.DepartmentStationId).ToList(),
                    SyncTimestamp = o.SyncTimestamp
                });
        }

        public async Task<bool> IsExternalIdUnique(string externalId)
        {
            // True when no device carries this external id; a single match on any device makes it
            // false.
            return !await mobileDeviceRepository.AnyAsync(o => o.ExternalId == externalId);
        }
    }
}
