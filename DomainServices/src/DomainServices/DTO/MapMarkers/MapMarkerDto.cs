/*
 * Describes an existing map marker. It adds an identifier and a name to the position, address,
 * colour and rotation fields used when creating a marker.
 */
using System;

namespace DomainServices.Dto.MapMarkers
{
    public class MapMarkerDto
    {
        public Guid MapMarkerId { get; set; }
        public string Name { get; set; }
        public global::Common.Enums.EntityEnums.MapColorsEnum Color { get; set; }
        public double MapLongitude { get; set; }
        public double MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }
    }
}
