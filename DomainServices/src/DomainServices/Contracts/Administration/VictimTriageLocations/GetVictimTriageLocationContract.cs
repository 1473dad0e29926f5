using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.VictimTriageLocations;

/// <summary>
/// contrakt registru míst tríáže
/// </summary>
public class GetVictimTriageLocationContract
{
    /// <summary>
    /// Id místa tríáže
    /// </summary>
    public Guid Id { get; set; }
    /// <summary>
    /// Název místa tríáže
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// Pořadí místa tríáže
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// Read-only view of a triage location; a null entity throws.
    /// </summary>
    public GetVictimTriageLocationContract(VictimTriageLocation victimTriageLocation)
    {
        this.Id = victimTriageLocation.Id;
        this.Name = victimTriageLocation.Name;
        this.Order = victimTriageLocation.Order;
    }
}
