namespace DomainModel.Entitites;

using global::Enums;
using Attributes;
using DomainModel.Common.Entities.Abstractions;
using Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a <see cref="PredefinedMaterial"/> which has been added to a stock.
/// </summary>
public class Stock : SitedEntity
{
    /// <summary>
    /// Gets or sets the unique id.
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the creation datetime of this entity.
    /// </summary>
    [OrderableProp(MaterialStockOrderOptions.DateCreated)]
    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Gets or sets the datetime of when the stock quantity was changed the last time
    /// </summary>
    public DateTime DateModified { get; set; }

    /// <summary>
    /// Gets or sets the associated <see cref="Entitites.LandmarkObject"/>.
    /// </summary>
    public LandmarkObject LandmarkObject { get; set; } = null!;

    /// <summary>
    /// Gets or sets the <see cref="Entitites.LandmarkObject"/> id.
    /// </summary>
    public Guid LandmarkObjectId { get; set; }

    /// <summary>
    /// Gets or sets the associated <see cref="Entitites.PredefinedMaterial"/>.
    /// </summary>
    public PredefinedMaterial PredefinedMaterial { get; set; } = null!;

    /// <summary>
    /// Gets or sets the <see cref="Entitites.PredefinedMaterial"/> id.
    /// </summary>
    public Guid PredefinedMaterialId { get; set; }

    /// <summary>
    /// Gets or sets the quantity of materials in this stock.
    /// </summary>
    public double Quantity { get; set; }

    /// <summary>
    /// Gets or sets the datetime when the stock was last updated by the operator.
    /// </summary>
    public DateTime LastUpdated { get; set; }

    /// <summary>
    /// Gets or sets the amount of the material that is reserved by a missions request.
    /// </summary>
    public double ReservedQuantity { get; set; }

    /// <summary>
    /// Gets or sets the desired quantity that will be ordered to meet the target quantity.
    /// </summary>
    public double TargetQuantity { get; set; }
}
