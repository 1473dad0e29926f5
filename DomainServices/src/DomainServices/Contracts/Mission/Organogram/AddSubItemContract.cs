/*
 * Base request for adding a sub-item: source id, optional destination id and role id.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public abstract class AddSubItemContract
    {
        public Guid SourceId { get; set; }
        public Guid? DestinationId { get; set; }
        public Guid RoleId { get; set; }
    }
}
