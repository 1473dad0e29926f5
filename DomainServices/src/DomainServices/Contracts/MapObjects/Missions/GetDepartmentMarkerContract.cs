/*
 * Copies a department's marker data for a mission out of a DepartmentMarkerDto: availability,
 * optional coordinates, address parts and name.
 */
using DomainServices.Dto.Missions;

namespace DomainServices.Contracts.MapObjects.Missions {
    public class GetDepartmentMarkerContract
    {
        /// <summary>
        /// There is no null guard, so a null dto surfaces as NullReferenceException on the first
        /// property read. There is also no parameterless constructor.
        /// </summary>
        public GetDepartmentMarkerContract(DepartmentMarkerDto departmentMarkerDto)
        {
            this.MissionId = departmentMarkerDto.MissionId;
            this.DepartmentId = departmentMarkerDto.DepartmentId;
            this.Available = departmentMarkerDto.Available; 
            this.MapLongitude = departmentMarkerDto.MapLongitude; 
            this.MapLatitude = departmentMarkerDto.MapLatitude;
            this.MapAddress = departmentMarkerDto.MapAddress;
            this.Street = departmentMarkerDto.Street; 
            this.StreetNumber = departmentMarkerDto.StreetNumber;
            // The dto's PostCode is exposed under the name ZipCode.
            this.ZipCode = departmentMarkerDto.PostCode;
            this.City = departmentMarkerDto.City;
            this.Name = departmentMarkerDto.Name;
        }
        
        public Guid MissionId { get; set; }
        public Guid DepartmentId { get; set;}
        public bool Available { get; set; }
        /// <summary>
        /// Coordinates are nullable, so a department marker can exist without a map position.
        /// </summary>
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Name { get; set; }

    }

}
