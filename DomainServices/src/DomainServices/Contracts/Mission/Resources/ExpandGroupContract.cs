/*
 * Request to add mission resources, by id, as new members of a grouping mission resource; both
 * values are required.
 */
using Common.Attributes.Validation;
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources
{
    public class ExpandGroupContract
    {
        [TranslatedRequired]
        public List<Guid> NewMembersMissionResourceIds { get; set; }
        [TranslatedRequired]
        public Guid? GroupingMissionResourceId { get; set; }
    }
}
