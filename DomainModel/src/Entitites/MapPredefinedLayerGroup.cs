namespace DomainModel.Entitites;

using global::Common.Interfaces;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a predefined layer group.
/// </summary>
/// <remarks>
/// The Layer group is a structure so Operator will see in Cockpit (for example `Link 112 Fire Station')
/// Operator will have a automatic option to enable all Layers in the group
/// The separate layers inside the group also will be maintained as a dictionary.
/// </remarks>
[Table(nameof(MapPredefinedLayerGroup))]
public class MapPredefinedLayerGroup : DictionaryItem, IItemWithParent
{
    /// <summary>
    /// Gets or sets the parent id for making this FunctionGroup a subgroup from another Layer Group.
    /// </summary>
    [JsonIgnore]
    [ForeignKey(nameof(Parent))]
    public Guid? ParentId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the predefined map layer group will be loaded automatically on a map or not.
    /// The Operator can change the setting.
    /// </summary>
    public bool? LoadAutomaticallyOnMap { get; set; }

    /// <inheritdoc/>
    [JsonIgnore]
    public MapPredefinedLayerGroup? Parent { get; set; }

    /// <summary>
    /// Gets or sets the children of this treeview item. These can be other PredefinedLayerGroups for making a Layer group a subgroup  (max 2 levels)
    /// </summary>
    [JsonIgnore]
    public IList<MapPredefinedLayerGroup>? Children { get; set; }

    /// <summary>
    /// Gets or sets a list with all Map Predefined Layers in this group
    /// </summary>
    [JsonIgnore]
    public List<MapPredefinedLayerGroupLayer>? Layers { get; set; }
}
