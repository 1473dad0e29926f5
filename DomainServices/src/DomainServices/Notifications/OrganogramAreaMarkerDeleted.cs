/*
 * MediatR notification naming a deleted organogram area marker by area, optional mission and site.
 */
using System;
using MediatR;

namespace DomainServices.Notifications
{
    public class OrganogramAreaMarkerDeleted : INotification
    {
        public Guid OrganogramAreaId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid SiteId { get; set; }
    }
}
