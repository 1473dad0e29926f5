/*
 * MediatR notification carrying a mission's map position together with the details shown with its
 * marker: dispatch and alarm data, address, district, object, timing, priority, reporter, state,
 * category and site. It can be filled property by property after the parameterless constructor, or
 * copied in one step from a Mission entity.
 */
using System;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using MediatR;

namespace DomainServices.Notifications
{
    public class MissionMarkerUpdated : INotification
    {
        public Guid MissionId { get; set; }
        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public double MarkerRotationAngle { get; set; }

        public string DispatchNumber { get; set; }
        public string AlarmKeyword { get; set; }
        public string AlarmDefinition { get; set; }
        public string AlarmDetail { get; set; }
        public MissionTypeEnum MissionType { get; set; }
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public Guid? DistrictId { get; set; }
        public string DistrictName { get; set; }
        public string ObjectName { get; set; }
        public string ObjectId { get; set; }
        public DateTime StartDate { get; set; }
        public string ExpectedOperationDuration { get; set; }
        public Guid? PriorityId { get; set; }
        public string PriorityName { get; set; }
        public string ReporterContactPerson { get; set; }
        public string SituationObserved { get; set; }
        public MissionStateEnum MissionState { get; set; }
        public Guid SiteId { get; set; }
        public MissionCategoryEnum MissionCategory { get; set; }

        /// <summary>
        /// Leaves every property at its default, so MissionId and SiteId stay Guid.Empty until they
        /// are set.
        /// </summary>
        public MissionMarkerUpdated()
        {
        }

        /// <summary>
        /// m must be non-null. Each value is copied straight from it, and the related district and
        /// priority contribute only their names.
        /// </summary>
        public MissionMarkerUpdated(DomainModel.Entitites.Mission m)
        {
            MissionId = m.Id;
            MapLongitude = m.MapLongitude;
            MapLatitude = m.MapLatitude;
            MapAddress = m.MapAddress;
            MarkerRotationAngle = m.MarkerRotationAngle;

            DispatchNumber = m.DispatchNumber;
            AlarmKeyword = m.AlarmKeyword;
            AlarmDefinition = m.AlarmDefinition;
            AlarmDetail = m.AlarmDetail;
            MissionType = m.MissionType;
            Street = m.Street;
            StreetNumber = m.StreetNumber;
            PostCode = m.PostCode;
            City = m.City;
            DistrictId = m.DistrictId;
            // DistrictName and PriorityName become null when the District or Priority navigation
            // is null, even though DistrictId and PriorityId are still copied.
            DistrictName = m.District?.Name;
            ObjectName = m.ObjectName;
            ObjectId = m.ObjectId;
            StartDate = m.StartDate;
            ExpectedOperationDuration = m.ExpectedOperationDuration;
            PriorityId = m.PriorityId;
            PriorityName = m.Priority?.Name;
            ReporterContactPerson = m.ReporterContactPerson;
            SituationObserved = m.SituationObserved;
            MissionState = m.MissionState;
            SiteId = m.SiteId;
            MissionCategory = m.MissionCategory;
        }
    }
}
