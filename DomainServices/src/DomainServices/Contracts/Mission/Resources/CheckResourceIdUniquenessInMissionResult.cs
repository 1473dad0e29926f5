/*
 * Lists resources already present in a mission, each with its mission resource id and grouping
 * details.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class CheckResourceIdUniquenessInMissionResult
    {
        public List<ResourceAlreadyUsedInMission> ResourcesAlreadyUsedInMission { get; set; }

        /// <summary>
        /// A null id is never reported as used; otherwise any entry with the same ResourceId
        /// counts. The list must be set.
        /// </summary>
        public bool IsAlreadyUsed(Guid? resourceId)
        {
            return resourceId != null && ResourcesAlreadyUsedInMission.Any(x => x.ResourceId == resourceId.Value);
        }

        public class ResourceAlreadyUsedInMission
        {
            public Guid ResourceId { get; set; }
            public Guid MissionResourceId { get; set; }
            public bool IsGroupingResource { get; set; }
            public Guid? GroupingMissionResourceId { get; set; }
        }
    }
}
