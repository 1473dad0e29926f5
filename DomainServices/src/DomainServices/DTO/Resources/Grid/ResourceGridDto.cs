/*
 * Row of a resource grid. It holds identity, mission and working status, name, radio call and
 * channel, actual leader and staff counts, the organogram area name, a date, an optional FMS
 * status, service type, an optional area id and a favourite flag.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Dto.Resources.Grid
{
    public class ResourceGridDto
    {
        public Guid Id { get; set; }
        public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
        public ResourceWorkingStatusEnum ResourceWorkingStatus { get; set; }
        public string Name { get; set; }
        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }
        
        /// <summary>
        /// These counts are plain integers, unlike the nullable actual counts in
        /// GetResourceStaffDto.
        /// </summary>
        public int ActualResourceLeaderCount { get; set; }
        public int ActualGroupLeaderCount { get; set; }
        public int ActualStaffCount { get; set; }
        public string OrganogramAreaName { get; set; }
        public DateTime Date { get; set; }

        public FMSResourceStatusEnum? FMSEnum { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
        public Guid? AreaId { get; set; }
        public bool IsFavourite { get; set; }
    }
}
