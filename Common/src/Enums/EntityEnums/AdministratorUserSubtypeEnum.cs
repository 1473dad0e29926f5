/*
 * Defines the administrator subtypes as bit flags, so one value can hold several subtypes at once;
 * each member is a distinct power of two from 1 to 2048.
 */
using Common.Attributes;
using System;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// With Flags, subtypes are combined by bitwise OR and tested with HasFlag or a mask:
    /// UserAndRightsAdministrator | DataAdministrator is 1 + 4 = 5.
    /// </summary>
    [Flags]
    [GenerateClientEnum]
    public enum AdministratorUserSubtypeEnum
    {
        [TranslationKey("AdministratorUserSubtype_UserAndRightsAdministrator")]
        UserAndRightsAdministrator = 1,

        [TranslationKey("AdministratorUserSubtyper_SystemAdministrator")]
        SystemAdministrator = 2,

        [TranslationKey("AdministratorUserSubtype_DataAdministrator")]
        DataAdministrator = 4,

        [TranslationKey("AdministratorUserSubtype_UserOnlyAdministrator")]
        UserOnlyAdministrator = 8,

        [TranslationKey("AdministratorUserSubtype_SynchronizationAdministrator")]
        SynchronizationAdministrator = 16,

        MunicipalityAdministrator = 32,

        CommonHostService = 64,

        Doctor = 128,

        DepartmentAdministrator = 256,

        SecurityAdmin = 512,

        ServiceAdmin = 1024,

        TechnicalUser = 2048,
    }
}
