/*
 * Holds a victim injury point as a pair of short X and Y coordinates.
 */
namespace DomainServices.Contracts.Victims;

public class VictimInjuryPointContract
{
    public short X { get; set; }
    public short Y { get; set; }
}
