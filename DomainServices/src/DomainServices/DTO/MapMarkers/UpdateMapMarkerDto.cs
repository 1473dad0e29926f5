/*
 * Carries the new values for an existing marker, which is identified by Id, and exposes them
 * through the update interface it implements.
 */
using System;

using DomainServices.Interfaces.Dto;

namespace DomainServices.Dto.MapMarkers
{
    /// <summary>
    /// Class holding map marker data for modifying an existing marker.
    /// </summary>
    public class UpdateMapMarkerDto : IUpdateMapObjectMarkerDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string MapAddress { get; set; }
        public global::Common.Enums.EntityEnums.MapColorsEnum Color { get; set; }
        /// <summary>
        /// These coordinates are nullable here, unlike in the create DTO, so an update may arrive
        /// without them.
        /// </summary>
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public double MarkerRotationAngle { get; set; }
        public string Links { get; set; }
    }
}
