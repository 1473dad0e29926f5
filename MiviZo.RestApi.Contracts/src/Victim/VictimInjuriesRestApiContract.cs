/*
 * Wraps a victim's list of injuries for a request or response.
 */
namespace MiviZo.RestApi.Contracts.Victim;

public class VictimInjuriesRestApiContract
{
    public List<InjuryRestApiContract> Injuries { get; set; }
}
