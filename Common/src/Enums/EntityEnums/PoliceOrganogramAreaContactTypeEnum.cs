/*
 * Three contact kinds for a police organogram area: Phone, Email and Fax, numbered 1 to 3, each
 * with its own translation key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum PoliceOrganogramAreaContactTypeEnum
    {
        [TranslationKey("PoliceOrganogramAreaContactTypeEnum_Phone")]
        Phone = 1,
        [TranslationKey("PoliceOrganogramAreaContactTypeEnum_Email")]
        Email = 2,
        [TranslationKey("PoliceOrganogramAreaContactTypeEnum_Fax")]
        Fax = 3
    }
}
