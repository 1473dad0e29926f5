/*
 * Moves a victim's telemetry record between the VictimTelemetryData entity and this form contract.
 * The entity constructor fills the contract through FillFromEntity, and GetEntity writes the
 * values back onto a given entity or a new one.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Victims;

public class VictimTelemetryDataContract : IFormInputContract,
    IConvertableToEntity<VictimTelemetryData>,
    IFillableFromEntity<VictimTelemetryData>
{
    public Guid? Id { get; set; }
    public string? TelemetryId { get; set; }
    public string? TelemetryDataJson { get; set; }
    public VictimTelemetryDataContract()
    {
    }

    public VictimTelemetryDataContract(VictimTelemetryData victimTelemetryData)
    {
        FillFromEntity(victimTelemetryData);
    }
    
    public void FillFromEntity(VictimTelemetryData entity)
    {
        Id = entity.Id;
        TelemetryId = entity.TelemetryId;
        TelemetryDataJson = entity.TelemetryDataJson;
    }

    /// <summary>
    /// Copies only TelemetryId and the JSON text; Id is never written, so a passed entity keeps its
    /// own id and a new one keeps its default.
    /// </summary>
    public VictimTelemetryData GetEntity(VictimTelemetryData entity = null)
    {
        entity ??= new VictimTelemetryData();
        entity.TelemetryId = TelemetryId;
        entity.TelemetryDataJson = TelemetryDataJson;
        return entity;
    }

    /// <summary>
    /// Returns the same fixed value, built from Guid.Empty and null, for every instance, whatever
    /// its telemetry id.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract()
    {
        return new UniqueValueContract(Guid.Empty, null);
    }
}
