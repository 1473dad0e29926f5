/*
 * Holds two 16-bit values, X and Y, for one injury.
 */
namespace MiviZo.RestApi.Contracts.Victim;

public class InjuryRestApiContract
{
    public short X { get; set; }
    public short Y { get; set; }
}
