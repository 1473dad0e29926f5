/*
 * Maps communication device form input to and from the CommunicationDevice entity and can record a
 * CSV import row number. GetEntity fills a given entity or a new one. FillFromEntity copies values
 * the other way, and the entity constructor simply calls it. MonitoringId is the single value used
 * for uniqueness.
 */
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Contracts.Administration.CommunicationDevices;

public class CommunicationDeviceFormInputContract :
    IFormInputContract,
    IConvertableToEntity<CommunicationDevice>,
    IFillableFromEntity<CommunicationDevice>,
    ICsvImportContractWithRowNumber
{
    public Guid? Id { get; set; }
    public string OPTA { get; set; }
    public string Description { get; set; }
    public string MonitoringId { get; set; }
    public int? CsvImportFileRowNumber { get; set; }

    public CommunicationDeviceFormInputContract()
    {
    }

    public CommunicationDeviceFormInputContract(CommunicationDevice communicationDevice)
    {
        FillFromEntity(communicationDevice);
    }

    public UniqueValueContract GetUniqueValueContract()
    {
        // Without an Id, Guid.Empty is passed as the identifier.
        return new UniqueValueContract(Id ?? Guid.Empty, [MonitoringId]);
    }

    public CommunicationDevice GetEntity(CommunicationDevice entity = null)
    {
        // Id is never written, so a passed-in entity keeps its own key.
        entity ??= new CommunicationDevice();
        entity.MonitoringId = MonitoringId;
        entity.OPTA = OPTA;
        entity.Description = Description;

        return entity;
    }

    public void FillFromEntity(CommunicationDevice entity)
    {
        Id = entity.Id;
        MonitoringId = entity.MonitoringId;
        OPTA = entity.OPTA;
        Description = entity.Description;
    }
}
