/*
 * MediatR notification naming a deleted victim marker by victim, optional mission and site.
 */
using System;
using MediatR;

namespace DomainServices.Notifications
{
    public class VictimMarkerDeleted : INotification
    {
        public Guid VictimId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid SiteId { get; set; }
    }
}
