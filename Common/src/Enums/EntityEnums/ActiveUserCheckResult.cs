/*
 * Outcomes of an active-user check, explicitly numbered 1 to 4 with Ok first.
 */
namespace Common.Enums.EntityEnums
{
    public enum ActiveUserCheckResult
    {
        Ok = 1,
        UserAlreadyLogged = 2,
        ScenarioCulExceeded = 3,
        GeomapsCulExceeded = 4
    }
}
