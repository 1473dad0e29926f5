/*
 * Six header types numbered 1 to 6; zero names none.
 */
namespace Common.Enums.EntityEnums
{
    public enum HeaderTypeEnum
    {
        None = 1,
        TVA = 2,
        TV = 3,
        TVAR = 4,
        R = 5,
        All = 6,
    }
}
