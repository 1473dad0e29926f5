/*
 * MediatR notification naming a deleted message marker by message, optional mission and site.
 */
using System;
using MediatR;

namespace DomainServices.Notifications
{
    public class MessageMarkerDeleted : INotification
    {
        public Guid MessageId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid SiteId { get; set; }
    }
}
