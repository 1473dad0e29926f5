/*
 * Declares a standalone service for mobile devices, with its own list, add, edit, bulk delete and
 * form methods instead of the shared administration interfaces.
 */
using DomainServices.Contracts.Administration.MobileDevices;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.MobileDevices
{
    public interface IMobileDeviceService
    {
        Task<List<MobileDeviceContract>> GetAll();

        Task<AddOperationResultContract> Add(MobileDeviceAddEditContract addContract);

        Task<OperationResultContract> Edit(MobileDeviceAddEditContract editContract);

        Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract);

        /// <summary>
        /// The IMEI and UDID checks each take a nullable excludeId alongside the value.
        /// </summary>
        Task<bool> GetImeiExists(string imei, Guid? excludeId);

		Task<bool> GetUdidExists(string udid, Guid? excludeId);

		Task<MobileDeviceFormContract> GetForm();

        Task<MobileDeviceFormContract> GetEditForm(Guid id);
    }
}
