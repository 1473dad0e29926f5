/*
 * One group member for editing: resource, optional mission resource and group-leading flag.
 */
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class EditResourceGroupMembersInputContract
    {
        public Guid ResourceId { get; set; }
        public Guid? MissionResourceId { get; set; }
        public bool IsGroupLeadingResource { get; set; }
    }
}
