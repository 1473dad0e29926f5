/*
 * Client synchronization modes numbered 1 to 6, from Standard to ManualSynchronization.
 */
using Common.Attributes;

namespace Common.Enums
{
    [GenerateClientEnum]
    public enum SynchronizationClientModeEnum
    {
        Standard = 1,
        AlwaysOffline = 2,
        Recovering = 3,
        AutoOnlineOffline = 4,
        Connected = 5,
        ManualSynchronization = 6
    }
}
