/*
 * Asks to merge a source sector into an optional destination sector on behalf of a role.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class MergeSectorsContract
    {
        public Guid SourceId { get; set; }
        public Guid? DestinationId { get; set; }
        public Guid RoleId { get; set; }
    }
}
