/*
 * Marker update for a victim through IUpdateMapObjectMarkerDto. Longitude and latitude are
 * nullable here, so an update may leave the position out.
 */
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Dto;
using System;

namespace DomainServices.Dto.Victims
{
    public class UpdateVictimMarkerDto : IUpdateMapObjectMarkerDto
    {
        public Guid Id { get; set; }

        public string MapAddress { get; set; }
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public double MarkerRotationAngle { get; set; }
        public string Links { get; set; }
    }

}
