/*
 * Names the three kinds of session dictionary, with zero kept for Undefined.
 */
namespace MiviZo.Infrastructure.UserSession
{
    public enum ESessionDictionaryType
    {
        Undefined = 0,
        UserSessionDictionary = 1,
        UserRolesAndMissionsDictionary = 2,
        MobileUserRolesAndMissionsDictionary = 3
    }
}
