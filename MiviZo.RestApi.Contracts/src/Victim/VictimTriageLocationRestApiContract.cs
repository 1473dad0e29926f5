/*
 * A named triage location with an id and an ordering number.
 */
namespace MiviZo.RestApi.Contracts.Victim;

public class VictimTriageLocationRestApiContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public int Order { get; set; }
}
