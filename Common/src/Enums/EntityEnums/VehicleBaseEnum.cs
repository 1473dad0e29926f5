/*
 * Fourteen vehicle and equipment base symbols, numbered 1 to 14 and marked BaseAttribute. Every
 * member carries an image name, a Tab attribute and a translation key. Members 1 to 8 also have a
 * Range attribute with four numbers; Motorbike and Bike instead carry two Rect attributes; Removal
 * through Bridge carry neither.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[BaseAttribute]
	public enum VehicleBaseEnum
	{
		/// <summary>
		/// Vehicle's Range starts at 117, 124, while every other ranged member starts at 122.
		/// </summary>
		[ImageAttribute("se_611_vehicle")]
		[RangeAttribute(117.000000, 124.000000, 320.000000, 159.000000)]
		[TabAttribute]
		[TranslationKey("SE_vehicle")]

		Vehicle=1,
		[ImageAttribute("se_612_car")]
		[RangeAttribute(122.000000, 130.000000, 311.000000, 147.000000)]
		[TabAttribute]
		[TranslationKey("SE_vehicles_onshore")]

		Car=2,
		/// <summary>
		/// Car and Offroad share the same four Range numbers, as do Container and Triler with 122,
		/// 174, 272, 148.
		/// </summary>
		[ImageAttribute("se_613_offroad")]
		[RangeAttribute(122.000000, 130.000000, 311.000000, 147.000000)]
		[TabAttribute]
		[TranslationKey("SE_vehicles_multitrack_cross_country")]
		Offroad=3,
		[ImageAttribute("se_614_containercar")]
		[RangeAttribute(122.000000, 156.000000, 285.000000, 118.000000)]
		[TabAttribute]
		[TranslationKey("SE_vehicle_switch_loaded")]

		Containercar=4,
		[ImageAttribute("se_615_container")]
		[RangeAttribute(122.000000, 174.000000, 272.000000, 148.000000)]
		[TabAttribute]
		[TranslationKey("SE_swap_container_container")]

		Container=5,
		[ImageAttribute("se_616_trailer")]
		[RangeAttribute(122.000000, 174.000000, 272.000000, 148.000000)]
		[TabAttribute]
		[TranslationKey("SE_trailer")]

		Triler=6,
		[ImageAttribute("se_619_traincar")]
		[RangeAttribute(122.000000, 130.000000, 311.000000, 143.000000)]
		[TabAttribute]
		[TranslationKey("SE_rail_vehicle")]

		Traincar=7,
		[ImageAttribute("se_618_tracked")]
		[RangeAttribute(122.000000, 132.000000, 314.000000, 139.000000)]
		[TabAttribute]
		[TranslationKey("SE_tracked_vehicle")]

		Tracked=8,
		/// <summary>
		/// Both Rect entries use 277 as their first number and differ in the second: 110 with a
		/// top-right resizer and 400 with a bottom-right one.
		/// </summary>
		[ImageAttribute("se_619_motorbike")]
		[Rect(277.000000, 110.000000, ResizerPosEnum.TR, SizeEnum.Center)]
		[Rect(277.000000, 400.000000, ResizerPosEnum.BR, SizeEnum.Center)]
		[TabAttribute]
		[TranslationKey("SE_motorcycle")]
		Motorbike=9,
		/// <summary>
		/// Bike repeats Motorbike's two Rect entries exactly.
		/// </summary>
		[ImageAttribute("se_6110_bike")]
		[Rect(277.000000, 110.000000, ResizerPosEnum.TR, SizeEnum.Center)]
		[Rect(277.000000, 400.000000, ResizerPosEnum.BR,SizeEnum.Center)]
		[TabAttribute]
		[TranslationKey("SE_bicycle")]

		Bike=10,
		/// <summary>
		/// Values 11 to 14 have no Range or Rect attribute, so reading either attribute on these
		/// members finds none.
		/// </summary>
		[ImageAttribute("se_317_removal_big")]
		[TabAttribute]
		[TranslationKey("SE_clearing")]
		Removal=11,
		[ImageAttribute("se_315_crene_big")]
		[TabAttribute]
		[TranslationKey("SE_lifting")]

		Crane=12,
		[ImageAttribute("se_315_crene_angle")]
		[TabAttribute]
		[TranslationKey("SE_excavator")]

		Excavator=13,
		[ImageAttribute("se_bridge")]
		[TabAttribute]
		[TranslationKey("SE_bridge")]
		Bridge=14,
	}
}
