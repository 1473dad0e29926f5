namespace DomainModel.Common.Entities.Interfaces
{
    /// <summary>
    /// Marks an entity that is shown as an object on the map.
    /// </summary>
    public interface IMapObjectEntity
    {
    }
}
