/*
 * Maps each ESessionDictionaryType value to the fixed name of its session dictionary. The names
 * are also public constants, so code can use them without going through the enum.
 */
using System;

namespace MiviZo.Infrastructure.UserSession
{
    public static class ESessionDictionaryTypeExtensions
    {
        public const string UserSessionDictionaryName = "user_session_dictionary";
        public const string UserRolesAndMissionsDictionaryName = "user_open_roles_and_missions_dictionary";

        public static string GetName(this ESessionDictionaryType sessionDictionaryType)
        {
            // Any value without a mapping, such as an integer cast to the enum, throws
            // ArgumentOutOfRangeException instead of returning a name.
            return sessionDictionaryType switch
            {
                ESessionDictionaryType.UserSessionDictionary => UserSessionDictionaryName,
                ESessionDictionaryType.UserRolesAndMissionsDictionary => UserRolesAndMissionsDictionaryName,
                _ => throw new ArgumentOutOfRangeException(nameof(sessionDictionaryType), sessionDictionaryType, null)
            };
        }
    }
}
