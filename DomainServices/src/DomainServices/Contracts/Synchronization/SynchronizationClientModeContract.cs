/*
 * Wraps a single SynchronizationClientModeEnum value, fixed at construction because the property
 * has no setter.
 */
using Common.Enums;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientModeContract
    {
        public SynchronizationClientModeEnum Mode { get; }

        public SynchronizationClientModeContract(SynchronizationClientModeEnum synchronizationClientMode)
        {
            Mode = synchronizationClientMode;
        }
    }
}
