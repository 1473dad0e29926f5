/*
 * Ids of the missions to unlock. The constructor starts the list empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Missions
{
    public class UnlockMissionContract
    {
        public List<Guid> Ids { get; set; }

        public UnlockMissionContract()
        {
            Ids = new List<Guid>();
        }
    }
}
