/*
 * States whether a mission is partly shared and with which organogram area. By default it is not
 * shared and OrganogramAreaId is null.
 */
using System;

namespace DomainServices.Contracts.Missions.MissionShare
{
    public class MissionPartlySharedContract
    {
        public bool IsPartlyShared { get; set; }
        public Guid? OrganogramAreaId { get; set; }

        public MissionPartlySharedContract(bool isPartlyShared = false)
        {
            IsPartlyShared = isPartlyShared;
        }
    }
}
