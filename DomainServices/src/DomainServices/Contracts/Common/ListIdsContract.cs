namespace DomainServices.Contracts.Common;

/// <summary>
/// Contrakt pro list Id
/// </summary>
public class ListIdsContract
{
    /// <summary>
    /// list Id
    /// </summary>
    public List<Guid> Ids { get; set; } = new();
    /// <summary>
    /// IsEls informace je složka v ElsDatabázi
    /// </summary>
    public bool IsEls { get; set; }
}
