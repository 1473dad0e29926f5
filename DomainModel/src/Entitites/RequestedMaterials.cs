using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites;

/// <summary>
/// RequestedMaterials (Order positions) of FormStructureField with Josn-Content.
/// </summary>
public class RequestedMaterials : SitedEntity
{
    /// <summary>
    /// Gets or sets the MaterialRequestId.
    /// </summary>
    public Guid MaterialRequestId { get; set; }

    /// <summary>
    /// Gets or sets the MaterialRequest.
    /// </summary>
    public MaterialRequest MaterialRequest { get; set; } = null!;

    /// <summary>
    /// Gets or sets the Predefined Material Id.
    /// </summary>
    public Guid PredefinedMaterialId { get; set; }

    /// <summary>
    /// Gets or sets the Predefined Material.
    /// </summary>
    public PredefinedMaterial? PredefinedMaterial { get; set; }

    /// <summary>
    /// Gets or sets the requested quantity.
    /// </summary>
    public double RequestedQuantity { get; set; }

    /// <summary>
    /// Gets or sets the requested value for the new delivery date of the material.
    /// </summary>
    public DateTime RequestedDeliveryDate { get; set; }

    /// <summary>
    /// Gets or sets the ordered materials.
    /// </summary>
    public ICollection<OrderedMaterial> OrderedMaterials { get; set; } = [];
}
