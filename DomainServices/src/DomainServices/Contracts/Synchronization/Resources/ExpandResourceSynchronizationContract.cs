/*
 * Carries an ExpandGroupContract together with an optional group leader mission resource id and a
 * modification time. All three are fixed at construction because the properties have no setters.
 */
using DomainServices.Contracts.Mission.Resources;
using System;

namespace DomainServices.Contracts.Synchronization.Resources
{
    public class ExpandResourceSynchronizationContract
    {
        public ExpandGroupContract ExpandGroupContract { get; }
        /// <summary>
        /// Nullable, so a missing leader id is stored as null rather than as Guid.Empty.
        /// </summary>
        public Guid? GroupLeaderMissionResourceId { get; }
        public DateTime DateModified { get; }

        public ExpandResourceSynchronizationContract(ExpandGroupContract expandGroupContract, Guid? groupLeaderMissionResourceId, DateTime dateModified)
        {
            ExpandGroupContract = expandGroupContract;
            GroupLeaderMissionResourceId = groupLeaderMissionResourceId;
            DateModified = dateModified;
        }
    }
}
