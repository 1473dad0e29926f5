/*
 * Per-mission client synchronization statuses numbered 1 to 4, ending at Started.
 */
namespace Common.Enums
{
    public enum SynchronizationMissionClientStatusEnum
    {
        NoSynchronization = 1,
        EventPublishing = 2,
        RealtimeSynchronization = 3,
        Started = 4
    }
}
