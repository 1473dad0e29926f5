/*
 * Carries the input for adding one resource to a mission, optionally as a grouping resource with
 * member entries, alongside the save fields inherited from SaveResourceInputContract.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources
{
    public class AddResourceInputContract : SaveResourceInputContract, IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract
    {
        public List<ResourceGroupMemberInputContract> Members { get; set; }
        public Guid? GroupingMissionResourceId { get; set; }
        public bool IsSingleMissionResource { get; set; }
        public MissionTypeEnum MissionType { get; set; }
        public MissionTypeEnum ResourceDataMissionType { get; set; }
        public bool IsMissionElsTakenover { get; set; }

        /// <summary>
        /// Sums each count over Members, counting a member without a nominal crew size as zero:
        /// staff counts 4, none and 3 give 7. Members must not be null.
        /// </summary>
        public ResourceCrewSizeContract GetMembersNominalCrewSize()
        {
            return new ResourceCrewSizeContract
            {
                GroupLeaderCount = Members.Sum(s => s.NominalResourceCrewSize?.GroupLeaderCount ?? 0),
                ResourceLeaderCount = Members.Sum(s => s.NominalResourceCrewSize?.ResourceLeaderCount ?? 0),
                StaffCount = Members.Sum(s => s.NominalResourceCrewSize?.StaffCount ?? 0),
                SCBACount = Members.Sum(s => s.NominalResourceCrewSize?.SCBACount ?? 0)
            };
        }

        public ResourceCrewSizeContract GetMembersOrSelfNominalCrewSize()
        {
            // Falls back to the inherited NominalResourceCrewSize when Members is null or empty,
            // so only non-empty groups use the member sum.
            return Members.IsNullOrEmpty() ? NominalResourceCrewSize : GetMembersNominalCrewSize();
        }

    }
}
