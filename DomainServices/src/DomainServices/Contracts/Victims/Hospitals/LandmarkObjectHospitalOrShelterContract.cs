/*
 * Describes a landmark object offered as a hospital or shelter: its ids, contact and address text,
 * a distance kept as text, an optional map symbol, its per-level capacities, a status and an
 * optional system type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Victims.Hospitals;

public class LandmarkObjectHospitalOrShelterContract
{
    public Guid LandmarkObjectId { get; set; }
    public string ObjectId { get; set; }
    public string? Abbreviation { get; set; }
    public string? Name { get; set; }
    public string? Phone { get; set; }
    public string? City { get; set; }
    public string? PostCode { get; set; }
    public string? StreetAndNumberOrPoi { get; set; }
    public string? Distance { get; set; }
    public Guid? SymbolId { get; set; }
    public LandmarkObjectNacaCapacitiesContract NacaCapacities { get; set; }
    public LandmarkObjectStatusEnum Status { get; set; }
    public SystemLandmarkObjectTypeEnum? SystemType { get; set; }
}
