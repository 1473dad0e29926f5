/*
 * Holds a victim's seven vital signs, each nullable; VictimInputContract copies them to and from
 * the entity's parameters.
 */
namespace DomainServices.Contracts.Victims;

public class VictimParametersContract
{
    public int? HBlutdruck { get; set; }
    public int? LBlutdruck { get; set; }
    public int? Pulse { get; set; }
    public double? Temperature { get; set; }
    public double? BloodSugar { get; set; }
    public int? RespiratoryRate { get; set; }
    public int? OxygenSaturation { get; set; }
}
