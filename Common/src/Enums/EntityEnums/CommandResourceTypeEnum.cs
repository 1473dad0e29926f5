/*
 * Distinguishes dispatch, command and sector resources, numbered 1 to 3.
 */
namespace Common.Enums.EntityEnums
{
    public enum CommandResourceTypeEnum
    {
        Dispatch = 1,
        Command = 2,
        Sector = 3,
    }
}
