/*
 * Holds the search input for an organogram: the mission, an optional parent item and a
 * child-mission view flag.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramSearchContract
    {
        public Guid MissionId { get; set; }
        public Guid? ParentItemId { get; set; }

        public bool IsChildMissionView { get; set; }
    }
}
