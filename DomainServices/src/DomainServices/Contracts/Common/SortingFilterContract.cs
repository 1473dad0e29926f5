namespace DomainServices.Contracts.Common;

/// <summary>
/// kontrakt sloužící k signalizaci řazení [SortBy] podle [SortingDirection]
/// </summary>
public class SortingFilterContract
{
    /// <summary>
    /// Název sloupce/proměné, podle kterého se má řadit
    /// </summary>
    public string? SortBy { get; set; }

    /// <summary>
    /// Směr, ve kterém se má řadit, možnosti:
    /// asc = vzestupně
    /// desc = sestupně
    /// </summary>
    public string? SortingDirection { get; set; }
}
