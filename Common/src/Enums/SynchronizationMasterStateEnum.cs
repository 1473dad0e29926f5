/*
 * Master synchronization states numbered 1 to 4, from GlobalEventsGeneration to
 * ResetSynchronization.
 */
using Common.Attributes;

namespace Common.Enums
{
    [GenerateClientEnum]
    public enum SynchronizationMasterStateEnum
    {
        GlobalEventsGeneration = 1,
        RealtimeSynchronization = 2,
        ConnectionNotAvailable = 3,
        ResetSynchronization = 4
    }
}
