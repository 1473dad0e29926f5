/*
 * Wraps one SynchronizationMasterStateEnum value, which cannot change after construction.
 */
using Common.Enums;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationMasterStateContract
    {
        public SynchronizationMasterStateEnum State { get; }

        public SynchronizationMasterStateContract(SynchronizationMasterStateEnum state)
        {
            State = state;
        }
    }
}
