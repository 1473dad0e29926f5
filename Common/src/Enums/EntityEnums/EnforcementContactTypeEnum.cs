/*
 * Lists contact types numbered 1 to 13. The first five use translation keys prefixed
 * OrganogramAreaContactTypeEnum, and of these Facsimile, InternalEmail and ExternalEmail also
 * carry OrganogramOtherContactType.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum EnforcementContactTypeEnum
    {
        [TranslationKey("OrganogramAreaContactTypeEnum_Contact")]
        Contact = 1,

        [TranslationKey("OrganogramAreaContactTypeEnum_Command")]
        Command = 2,

        [TranslationKey("OrganogramAreaContactTypeEnum_Facsimile")]
        [OrganogramOtherContactType]
        Facsimile = 3,

        [TranslationKey("OrganogramAreaContactTypeEnum_InternalEmail")]
        [OrganogramOtherContactType]
        InternalEmail = 4,

        [TranslationKey("OrganogramAreaContactTypeEnum_ExternalEmail")]
        [OrganogramOtherContactType]
        ExternalEmail = 5,
        /// <summary>
        /// PoliceUnit through Technical carry no attributes at all.
        /// </summary>
        PoliceUnit = 6,
        PoliceCommunication = 7,
        Coordination = 8,
        Supporting = 9,
        Other = 10,
        Medicine = 11,
        Construction = 12,
        Technical = 13
    }
}
