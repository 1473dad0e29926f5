/*
 * Carries only a deletion timestamp, which stays settable after construction.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class BaseSynchronizationDeleteContract
    {
        public DateTime DateDeleted { get; set; }

        public BaseSynchronizationDeleteContract(DateTime dateDeleted)
        {
            this.DateDeleted = dateDeleted;
        }
    }
}
