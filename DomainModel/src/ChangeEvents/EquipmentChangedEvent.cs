/*
 * Change-event payload that names a mission id and an object id.
 */
using System;

namespace ChangeEvents
{
    public class EquipmentChangedEvent : DomainModel.ChangeEvents.ChangeEventBase
    {
        public Guid MissionId { get; set; }
        public Guid ObjectId { get; set; }
    }
}
