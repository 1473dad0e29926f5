namespace MiviZo.RestApi.Contracts.Victim;

/// <summary>
/// Injuries is private, so serializers that only read public properties neither read nor write it.
/// </summary>
public class VictimInjuriesRestApiContract
{
    private List<InjuryRestApiContract> Injuries { get; set; }
}
