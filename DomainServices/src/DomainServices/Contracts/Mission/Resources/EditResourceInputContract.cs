/*
 * Input for editing a mission resource, adding group members, an organogram-area-leading change
 * flag, API origin, optional grouping mission resource and mapping id to the inherited save
 * fields.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources
{
    public class EditResourceInputContract : SaveResourceInputContract
    {
        public List<EditResourceGroupMembersInputContract> Members { get; set; }
        public bool IsOrganogramAreaLeadingChanged { get; set; }
        public bool IsFromAPI { get; set; }
        public Guid? GroupingMissionResourceId { get; set; }
        public Guid? AwareMappingId { get; set; }
    }
}
