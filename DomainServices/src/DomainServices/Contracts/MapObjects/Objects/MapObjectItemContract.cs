/*
 * One node of a selectable tree of map objects, linked to its parent and holding its children.
 */
using Common.Enums;

namespace DomainServices.Contracts.MapObjects.Objects;

public class MapObjectItemContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string TranslationKey { get; set; }
    public bool Selected { get; set; }
    public MapObjectItemContract Parent { get; set; }
    public List<MapObjectItemContract> Children { get; set; }

    public ObjectVisibilityOptionEnum ObjectVisibilityOption { get; set; }

    /// <summary>
    /// New nodes start out selected unless a caller clears the flag.
    /// </summary>
    public MapObjectItemContract()
    {
        Selected = true;
    }
}
