/*
 * Adds a map visibility flag and a string of map links.
 */
namespace DomainModel.Common.Entities.Interfaces
{
    public interface IMapVisibleEntity
    {
        bool IsVisibleOnMap { get; set; }
        string MapLinks { get; set; }
    }
}
