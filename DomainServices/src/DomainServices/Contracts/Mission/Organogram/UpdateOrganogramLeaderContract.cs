/*
 * Names the resource to make organogram leader.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class UpdateOrganogramLeaderContract
    {
        public Guid ResourceId { get; set; }
    }
}
