using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Defines thirteen categories numbered 1 to 13. The first ten carry translation keys, while
    /// MEDICAL_VEHICLE, RECREATION_SERVICE and AMBULANCE, written in upper case, carry no
    /// attributes.
    /// </summary>
    public enum CategoryEnum
    {
        [TranslationKey("SE_Other")]
        Other = 1,

        [TranslationKey("SE_People")]
        People = 2,

        [TranslationKey("SE_Action")]
        Action = 3,

        [TranslationKey("SE_Resources")]
        Resources = 4,

        [TranslationKey("SE_Army")]
        Army = 5,

        [TranslationKey("SE_Police")]
        Police = 6,

        [TranslationKey("SE_USR")]
        USR = 7,

        [TranslationKey("SE_EMS")]
        EMS = 8,

        [TranslationKey("SE_Command")]
        Command = 9,

        [TranslationKey("SE_Fire")]
        Fire = 10,
        MEDICAL_VEHICLE = 11,
        RECREATION_SERVICE = 12,
        AMBULANCE = 13,
    }
}
