/*
 * Request body that carries one latitude/longitude pair and an optional modification time for all
 * resources in ResourceIds.
 */
using System.ComponentModel.DataAnnotations;

namespace MiviZo.AgentsApi.Contracts.Resources;

public class ResourceBatchPositionUpdateRequest
{
    [Required]
    [MinLength(1, ErrorMessage = "At least one resource is required")]
    public List<Guid> ResourceIds { get; set; }
    
    /// <summary>
    /// Range bounds are inclusive: 90.0 passes, 90.1 fails.
    /// </summary>
    [Required]
    [Range(-90.0, 90.0)]
    public double Latitude { get; set; }
    
    [Required]
    [Range(-180.0, 180.0)]
    public double Longitude { get; set; }
    
    public DateTime? DateModified { get; set; }
}
