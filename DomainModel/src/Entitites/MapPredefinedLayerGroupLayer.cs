namespace DomainModel.Entitites;

using global::Common.Interfaces;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Holds the connection between a <see cref="MapPredefinedLayer"/> and a <see cref="MapPredefinedLayerGroup" />.
/// </summary>
/// <seealso cref="SitedEntity" />
/// <seealso cref="IEntity" />
[Table(nameof(MapPredefinedLayerGroupLayer))]
public class MapPredefinedLayerGroupLayer : SitedEntity, IEntity
{
    /// <summary>
    /// Gets or sets the id of the associated <see cref="MapPredefinedLayerGroup"/>.
    /// </summary>
    public Guid MapPredefinedLayerGroupId { get; set; }

    /// <summary>
    /// Gets or sets the id of the associated <see cref="MapPredefinedLayer"/>.
    /// </summary>
    public Guid MapPredefinedLayerId { get; set; }

    /// <summary>
    /// Gets or sets the position (or order) number of the layer withing its group.
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// Gets or sets the associated <see cref="MapPredefinedLayerGroup"/>.
    /// </summary>
    [JsonIgnore]
    public virtual MapPredefinedLayerGroup? Group { get; set; }

    /// <summary>
    /// Gets or sets the associated <see cref="MapPredefinedLayer"/>.
    /// </summary>
    [JsonIgnore]
    public virtual MapPredefinedLayer? Layer { get; set; }
}
