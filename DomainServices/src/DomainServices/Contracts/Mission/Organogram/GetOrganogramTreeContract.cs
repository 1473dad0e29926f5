/*
 * Holds an organogram tree with its top-level items, the sector channel and summed staff counts.
 * IsPlanned defaults to false, and OrganogramItems has no initializer, so it starts null.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramTreeContract
    {
        public List<GetOrganogramTreeItemContract> OrganogramItems { get; set; }

        public string SectorChannel { get; set; }

        public int ActualResourceLeader { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualStaff { get; set; }
        public int ActualTotalStaff { get; set; }

        public bool IsPlanned { get; set; } = false;
    }
}
