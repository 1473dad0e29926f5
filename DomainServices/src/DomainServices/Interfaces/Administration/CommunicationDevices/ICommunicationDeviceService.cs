using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.CommunicationDevices;

/// <summary>
/// Defines an interface for communication device service.
/// </summary>
public interface ICommunicationDeviceService :
    IImportableEntityService<CommunicationDeviceFormInputContract>,
    IUniqueEntityService,
    IAddableEntityService<CommunicationDeviceFormInputContract>,
    IEditableEntityService<CommunicationDeviceFormInputContract>,
    ISynchronizedAdministrativeEntityService<CommunicationDeviceFormInputContract, CommunicationDeviceFormInputContract, ListIdsContract>,
    IExportableEntityService<CommunicationDeviceFormInputContract>
{
    /// <summary>
    /// Gets comm devices.
    /// </summary>
    Task<List<CommunicationDeviceContract>> GetAll();

    /// <summary>
    /// Checks if monitoring id is already used.
    /// </summary>
    Task<bool> IsExistingMonitoringId(string monitoringId, Guid? excludeId);
}
