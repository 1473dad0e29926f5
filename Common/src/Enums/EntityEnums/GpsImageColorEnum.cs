/*
 * Four colours numbered 0 to 3; the default value is Gray.
 */
namespace Common.Enums.EntityEnums
{
    public enum GpsImageColorEnum
    {
        Gray = 0,
        Black = 1,
        Yellow = 2,
        Red = 3,
    }
}
