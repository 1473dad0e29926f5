/*
 * Wraps a GroupResourceContract with a resource id, a mission resource id and a creation time, all
 * read-only after construction.
 */
using System;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Contracts.Synchronization.Resources
{
    public class GroupResourceSynchronizationContract
    {
        public GroupResourceContract Contract { get; }
        public DateTime DateCreated { get; }
        public Guid ResourceId { get; }
        public Guid MissionResourceId { get; }

        /// <summary>
        /// The parameter order differs from the property order because the creation date comes
        /// last. Positional callers must pass the contract, then resourceId, then
        /// missionResourceId, then dateCreated.
        /// </summary>
        public GroupResourceSynchronizationContract(GroupResourceContract contract, Guid resourceId, Guid missionResourceId, DateTime dateCreated)
        {
            Contract = contract;
            DateCreated = dateCreated;
            ResourceId = resourceId;
            MissionResourceId = missionResourceId;
        }
    }
}
