/*
 * Lists resources to assign to an area and resources to unassign from it, plus an optional new
 * leader.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class UpdateResourceAssignToOrganogramContract
    {
        public Guid[] AssignedResourceIds { get; set; }
        public Guid[] UnassignedResourceIds { get; set; }
        public Guid? NewLeaderResourceId { get; set; }
    }
}
