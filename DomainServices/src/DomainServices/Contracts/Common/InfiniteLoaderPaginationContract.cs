namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt pro stránkování v infiniteLoaderu
/// </summary>
public class InfiniteLoaderPaginationContract
{
    /// <summary>
    /// StartIndex začátku číslování
    /// </summary>
    public int StartIndex { get; set; }

    /// <summary>
    /// StopIndex konce číslování, pokud je null, tak se stránkování vypne
    /// </summary>
    public int? StopIndex { get; set; }

    /// <summary>
    /// Take kolik se má vzít záznamů
    /// </summary>
    public int Take => this.StopIndex is null ? int.MaxValue : this.StopIndex.Value - this.StartIndex + 1;

    /// <summary>
    /// Skip kolik se má přeskočit
    /// </summary>
    public int Skip => this.StartIndex;
}
