/*
 * Client synchronization states numbered 1 to 3, starting at NoSynchronization.
 */
namespace Common.Enums
{
    public enum SynchronizationClientStateEnum
    {
        NoSynchronization = 1,
        GlobalSynchronization = 2,
        RealtimeSynchronization = 3
    }
}
