/*
 * Five contact entry kinds numbered 1 to 5: private and business phone, private and business
 * email, and company name, each with a translation key under LandmarkObject_Contact_EntryType_.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum LandmarkObjectContactEntryTypeEnum
    {
        [TranslationKey("LandmarkObject_Contact_EntryType_PhonePrivate")]
        PhonePrivate = 1,

        [TranslationKey("LandmarkObject_Contact_EntryType_PhoneBusiness")]
        PhoneBusiness = 2,

        [TranslationKey("LandmarkObject_Contact_EntryType_EmailPrivate")]
        EmailPrivate = 3,

        [TranslationKey("LandmarkObject_Contact_EntryType_EmailBusiness")]
        EmailBusiness = 4,

        [TranslationKey("LandmarkObject_Contact_EntryType_CompanyName")]
        CompanyName = 5,
    }
}
