/*
 * Victim transport kinds from TopPriority at 1 to Organized at 5, each with an icon and a
 * translation key; values rise in declaration order, so inserting a member shifts the later
 * values.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimTransportTypeEnum
	{
		[Image("icon-VictimsTransTP")]
		[TranslationKey("VictimTransportTypeEnum_TopPriority")]
		TopPriority = 1,

		[Image("icon-Dispatched")]
		[TranslationKey("VictimTransportTypeEnum_Ready")]
		Ready,

		[Image("icon-TransportAmbulanceSignals")]
		[TranslationKey("VictimTransportTypeEnum_Fast")]
		Fast,

		[Image("icon-TransportAmbulance")]
		[TranslationKey("VictimTransportTypeEnum_Normal")]
		Normal,

		[Image("icon-VictimsTransOrg")]
		[TranslationKey("VictimTransportTypeEnum_Organized")]
		Organized,
	}
}
