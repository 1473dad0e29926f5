/*
 * Treats every synchronization mode except Other as a client mode.
 */
namespace Common.Enums;

public static class SynchronizationModeEnumHelper
{
    public static bool IsClient(this SynchronizationModeEnum value)
    {
        return value != SynchronizationModeEnum.Other;
    }
}
