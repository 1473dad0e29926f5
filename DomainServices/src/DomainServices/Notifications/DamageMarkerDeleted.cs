/*
 * MediatR notification naming a deleted damage marker by damage, optional mission and site id.
 */
using System;
using MediatR;

namespace DomainServices.Notifications;

public class DamageMarkerDeleted : INotification
    {
        public Guid DamageId { get; set; }
        public Guid? MissionId { get; set; }
        public Guid SiteId { get; set; }
    }
