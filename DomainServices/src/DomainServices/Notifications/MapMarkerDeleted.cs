/*
 * MediatR notification naming a deleted map marker by marker, optional mission and site.
 */
using System;
using MediatR;

namespace DomainServices.Notifications;

public class MapMarkerDeleted : INotification
{
    public Guid MapMarkerId { get; set; }
    public Guid? MissionId { get; set; }
    public Guid SiteId { get; set; }
}
