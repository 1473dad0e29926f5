/*
 * Asks to merge a source area into an optional destination on behalf of a role.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class MergeContract
    {

        public Guid SourceId { get; set; }
        public Guid? DestinationId { get; set; }
        public Guid RoleId { get; set; }
    }
}
