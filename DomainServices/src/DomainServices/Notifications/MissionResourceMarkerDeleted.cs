/*
 * MediatR notification for a removed mission resource marker. It identifies the marker by resource
 * plus an optional mission, department station and map, and adds grouping flags.
 */
using System;
using MediatR;

namespace DomainServices.Notifications
{
    public class MissionResourceMarkerDeleted : INotification
    {
        public Guid ResourceId { get; set; }
        public Guid? MissionId { get; set; }

        public Guid? DepartmentStationId { get; set; }

        public Guid SiteId { get; set; }

        public bool IsGroupingResource { get; set; }
        public bool HasParentResource { get; set; }

        public Guid? MapId { get; set; }

        /// <summary>
        /// Defaults to true, so it stays true unless a sender sets it to false.
        /// </summary>
        public bool AppliesToAllMapTypes { get; set; } = true;
    }
}
