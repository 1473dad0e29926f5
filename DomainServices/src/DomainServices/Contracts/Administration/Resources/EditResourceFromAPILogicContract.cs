/*
 * Maps the small set of resource fields an API edit may change between this contract and the
 * Resource entity. GetEntity writes Station, HomeStation, LicensePlate, department and telemetry
 * id as they are, so a null in the contract clears the entity's value. Name is written only when
 * non-empty. FillFromEntity reads the same fields back, including Id, which GetEntity never
 * writes.
 */
using Common.Extensions;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources;

public class EditResourceFromAPILogicContract
{
    public Guid? Id { get; set; }

    public string HomeStation { get; set; }

    public string Station { get; set; }

    public string LicensePlate { get; set; }

    public string TelemetryId { get; set; }
    
    public Guid? DepartmentStationId { get; set; }
    
    public string Name { get; set; }

    public Resource GetEntity(Resource entity = null)
    {
        if (entity == null)
        {
            entity = new Resource();
        }
        entity.Station = Station;
        entity.HomeStation = HomeStation;
        entity.LicensePlate = LicensePlate;
        entity.DepartmentId = DepartmentStationId;
        entity.TelemetryId = TelemetryId;
        // The check uses IsNullOrEmpty, not IsNullOrWhiteSpace, so a name made of spaces still
        // replaces the entity's name.
        if (!Name.IsNullOrEmpty())
        {
            entity.Name = Name;
        }
        return entity;
    }

    public void FillFromEntity(Resource entity)
    {
        Id = entity.Id;
        Station = entity.Station;
        HomeStation = entity.HomeStation;
        LicensePlate = entity.LicensePlate;
        DepartmentStationId = entity.DepartmentId;
        TelemetryId = entity.TelemetryId;
        Name = entity.Name;
    }
}
