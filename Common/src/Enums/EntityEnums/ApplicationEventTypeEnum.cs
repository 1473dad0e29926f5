/*
 * Distinguishes application events recorded as errors from ordinary events, numbered from 1.
 */
namespace Common.Enums.EntityEnums
{
    public enum ApplicationEventTypeEnum
    {
        Error = 1,
        Event = 2,
    }
}
