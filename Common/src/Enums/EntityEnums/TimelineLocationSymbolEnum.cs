/*
 * Victim timeline locations numbered 1 to 11. Each of the first six carries a translation key and
 * an icon name through attributes.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum TimelineLocationSymbolEnum
	{
        [TranslationKey("VictimLocationEnum_AccidentPlace")]
        [Image("icon-VictimsTimelineAccident")]
        AccidentPlace = 1,

        [TranslationKey("VictimLocationEnum_FieldHospital")]
        [Image("icon-VictimsTimelineCollectionPoint")]
        FieldHospital = 2,

        [TranslationKey("VictimLocationEnum_Transport")]
        [Image("icon-VictimsTimelineAmbulance")]
        Transport = 3,

        [TranslationKey("VictimLocationEnum_Hospital")]
        [Image("icon-VictimsTimelineHospital")]
        Hospital = 4,

        [TranslationKey("VictimLocationEnum_Served")]
        [Image("icon-VictimsTimelineServed")]
        Served = 5,

        [TranslationKey("VictimLocationEnum_HelpOnThePlace")]
        [Image("icon-VictimsTimelineOnSite")]
        HelpOnThePlace = 6,
        /// <summary>
        /// Members from New onward have neither a translation key nor an Image attribute, so
        /// lookups of those attributes find nothing for values 7 to 11.
        /// </summary>
        New = 7,
        E = 8,
        MobileBranch = 9,
        StationaryBranch = 10,
        TreatmenientCenter = 11
	}
}
