/*
 * Change-event payload for a resource, with an optional department station id.
 */
using System;

namespace ChangeEvents
{
    public class ResourceChangedEvent : DomainModel.ChangeEvents.ChangeEventBase
    {
        public Guid Id { get; set; }
        public Guid? DepartmentStationId { get; set; }
    }
}
