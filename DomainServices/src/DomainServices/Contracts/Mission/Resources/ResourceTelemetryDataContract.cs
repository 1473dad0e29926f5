/*
 * Moves a resource's telemetry readings between the ResourceTelemetryData entity and a form
 * contract: alarm state, roll, yaw, pitch, vital data status and raw telemetry JSON.
 * FillFromEntity copies from entity to contract, and the entity constructor simply calls it.
 * GetEntity copies back onto a given or new entity.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;

using DomainModel.Entitites;

using DomainServices.Interfaces.Administration.Common;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceTelemetryDataContract : IFormInputContract, IConvertableToEntity<ResourceTelemetryData>, IFillableFromEntity<ResourceTelemetryData> {

    public bool AlarmState { get; set; }

    public double? Roll { get; set; }

    public double? Yaw { get; set; }

    public double? Pitch { get; set; }

    public TelemetryDataVitalDataStatusEnum? VitalDataStatus { get; set; }

    public Guid? Id { get; set; }

    public string? TelemetryId { get; set; }

    public string? TelemetryDataJson { get; set; }

    public ResourceTelemetryDataContract() { }

    public ResourceTelemetryDataContract(ResourceTelemetryData resourceTelemetryData) {
        FillFromEntity(resourceTelemetryData);
    }

    public void FillFromEntity(ResourceTelemetryData entity) {
        Id = entity.Id;
        TelemetryId = entity.TelemetryId;
        TelemetryDataJson = entity.TelemetryDataJson;
        AlarmState = entity.AlarmState;
        Roll = entity.Roll;
        Pitch = entity.Pitch;
        Yaw = entity.Yaw;
        VitalDataStatus = entity.VitalDataStatus;
    }

    public ResourceTelemetryData GetEntity(ResourceTelemetryData? entity = null) {
        // Without an argument a new entity is created, so callers can either update an existing
        // entity in place or obtain a fresh one.
        entity ??= new ResourceTelemetryData();

        // Id is not written back, so an existing entity keeps its own key.
        entity.TelemetryId = TelemetryId;
        entity.TelemetryDataJson = TelemetryDataJson;
        entity.AlarmState = AlarmState;
        entity.Roll = Roll;
        entity.Pitch = Pitch;
        entity.Yaw = Yaw;
        entity.VitalDataStatus = VitalDataStatus;

        return entity;
    }

    /// <summary>
    /// Returns the same value no matter what the contract's fields hold.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract() {
        return new UniqueValueContract(Guid.Empty);
    }
}
