/*
 * Carries the data for a new map marker in a mission: address, coordinates, colour and rotation
 * angle. All of these values can be set freely.
 */
using System;

namespace DomainServices.Dto.MapMarkers
{
    public class CreateMapMarkerDto
    {
        public Guid MissionId { get; set; }
        public string MapAddress { get; set; }
        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public global::Common.Enums.EntityEnums.MapColorsEnum Color { get; set; }
        public double MarkerRotationAngle { get; set; }
    }
}
