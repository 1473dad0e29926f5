/*
 * Identifies a hospital by id and name, with an optional map latitude and longitude.
 */
namespace DomainServices.Contracts.Victims;

public class VictimHospitalContract
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
}
