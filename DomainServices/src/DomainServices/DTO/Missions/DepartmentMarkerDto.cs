/*
 * Marker data for a department on a mission map: availability, name, nullable coordinates and a
 * split address, tied to both a mission and a site.
 */
using System;

namespace DomainServices.Dto.Missions
{
    public class DepartmentMarkerDto
    {
        public Guid MissionId { get; set; }

        public Guid DepartmentId { get; set; }
        public bool Available { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// These coordinates are nullable, unlike those on the map marker DTOs.
        /// </summary>
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public Guid SiteId { get; set; }
    }
}
