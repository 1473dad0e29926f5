/*
 * Collects the resource ids found for a monitoring id into separate slots plus one combined All
 * list. The constructor computes All once and every property is get-only, so All does not follow
 * later additions to the MissionResourceIds list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Administration.Resources.ResourceDevices
{
    public class ResourcesByMonitoringIdContract
    {
        public Guid? ResouceId { get; }
        public Guid? SingleMissionResouceId { get; }
        public Guid? GroupingResourceId{ get; }
        public List<Guid> MissionResourceIds{ get; } = new List<Guid>();
        public List<Guid> All { get; }

        public ResourcesByMonitoringIdContract(Guid? resId, Guid? singleMissionResId, Guid? groupingResId, List<Guid> missionResourceIds)
        {
            ResouceId = resId;
            SingleMissionResouceId = singleMissionResId;
            GroupingResourceId = groupingResId;
            // A null list is treated as empty, so MissionResourceIds is never null.
            if (missionResourceIds is not null) {
                MissionResourceIds.AddRange(missionResourceIds);
            }

            var allIds = new List<Guid>();

            if (ResouceId is Guid resId1) allIds.Add(resId1);
            if (SingleMissionResouceId is Guid singleRes) allIds.Add(singleRes);
            if (GroupingResourceId is Guid groupRes) allIds.Add(groupRes);
            // Union removes duplicates only when mission resource ids exist. For example, slot ids
            // A, A, B with mission ids B, C give A, B, C, while slot ids A, A with no mission ids
            // stay A, A.
            if (MissionResourceIds.Any()) allIds = allIds.Union(MissionResourceIds).ToList();

            All = allIds;
        }
    }
}
