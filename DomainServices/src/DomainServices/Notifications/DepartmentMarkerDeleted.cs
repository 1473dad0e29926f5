/*
 * MediatR notification for a removed department marker. Unlike the other delete notifications, it
 * takes all three ids as non-nullable constructor arguments, the mission id included.
 */
using System;
using MediatR;

namespace DomainServices.Notifications
{
    public class DepartmentMarkerDeleted : INotification
    {
        public DepartmentMarkerDeleted(Guid departmentId, Guid missionId, Guid siteId)
        {
            MissionId = missionId;
            DepartmentId = departmentId;
            SiteId = siteId;
        }

        public Guid MissionId { get; set; }
        public Guid DepartmentId { get; set; }
        public Guid SiteId { get; set; }
    }
}
