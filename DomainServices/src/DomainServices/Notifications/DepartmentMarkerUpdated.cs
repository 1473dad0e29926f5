/*
 * Snapshot of a department station's map position, address and name, plus an availability flag for
 * one mission, published as a MediatR notification. The constructor copies each value from the
 * entity, so reassigning entity properties later does not change the notification.
 */
using System;
using DomainModel.Entitites;
using MediatR;

namespace DomainServices.Notifications
{
    public class DepartmentMarkerUpdated : INotification
    {
        /// <summary>
        /// department must be non-null, because every field except the mission id and the flag is
        /// read from it.
        /// </summary>
        public DepartmentMarkerUpdated(DepartmentStation department, Guid missionId, bool isAvailable)
        {
            MissionId = missionId;
            DepartmentId = department.Id;
            Available = isAvailable;
            MapLongitude = department.MapLongitude;
            MapLatitude = department.MapLatitude;
            MapAddress = department.MapAddress;
            Street = department.Street;
            StreetNumber = department.StreetNumber;
            // The entity's PostCode is exposed under the name ZipCode.
            ZipCode = department.PostCode;
            City = department.City;
            Name = department.Name;
            SiteId = department.SiteId;
        }


        public Guid MissionId { get; set; }
        public Guid DepartmentId { get; set; }
        public bool Available { get; set; }
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Name { get; set; }

        public Guid SiteId { get; set; }
    }
}
