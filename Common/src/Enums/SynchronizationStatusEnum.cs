/*
 * Synchronization status values: Online 1, Offline 2 and Synchronizing 3.
 */
using Common.Attributes;

namespace Common.Enums
{
    [GenerateClientEnum]
    public enum SynchronizationStatusEnum
    {
        Online = 1,
        Offline = 2,
        Synchronizing = 3
    }
}
