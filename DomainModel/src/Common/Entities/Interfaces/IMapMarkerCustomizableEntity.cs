/*
 * Adds a rotation angle, as a double, for an entity's map marker.
 */
namespace DomainModel.Common.Entities.Interfaces
{
    public interface IMapMarkerCustomizableEntity
    {
        double MarkerRotationAngle { get; set; }
    }
}
