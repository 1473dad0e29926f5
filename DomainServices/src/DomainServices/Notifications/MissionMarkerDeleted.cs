/*
 * MediatR notification naming a deleted mission marker by mission and site.
 */
using System;
using MediatR;

namespace DomainServices.Notifications;

public class MissionMarkerDeleted : INotification
{
    public Guid MissionId { get; set; }
    public Guid SiteId { get; set; }
}
