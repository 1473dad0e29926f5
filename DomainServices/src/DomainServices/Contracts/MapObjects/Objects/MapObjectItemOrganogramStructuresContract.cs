/*
 * Holds the sector and staging map object trees as two lists.
 */
namespace DomainServices.Contracts.MapObjects.Objects;

public class MapObjectItemOrganogramStructuresContract
{
    public List<MapObjectItemContract> Sectors { get; set; }
    public List<MapObjectItemContract> Stagings { get; set; }
}
