/*
 * Live-source symbol with a required type name, coordinate array and label text; Required on the
 * Guid Id never fails, since a Guid cannot be null.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Maps;

/// <summary>
/// Symbol received from BraneMex Live.
/// </summary>
public class MapSymbolFromBraneMexLiveRestApiContract : BaseMapElementRestApiContract
{
    [Required]
    public Guid Id { get; set; }
    
    [Required]
    public string SymbolType { get; set; } = null!;
    
    [Required]
    public double[] Coordinates { get; set; } = null!;

    [Required]
    public string Label { get; set; } = null!;
}
