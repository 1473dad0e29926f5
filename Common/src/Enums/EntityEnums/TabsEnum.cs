/*
 * Ten tab kinds, numbered 1 to 10, each tagged through attributes with an image name and a
 * translation key. Command, Resource, Point, Person and Other also carry a HeadAttribute; the
 * vehicle, boat, aircraft, building and danger tabs do not, so reading that attribute on them
 * finds nothing.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	public enum TabsEnum
	{
		[ImageAttribute("se_12_command_small")]
		[HeadAttribute("se_staff_3")]
		[Attributes.TranslationKey("COMMAND")]
		Command=1,
		[ImageAttribute("se_11_resource_small")]
		[HeadAttribute("se_staff_3_root")]
		[Attributes.TranslationKey("RESOURCE")]

		Resource=2,
		[ImageAttribute("se_611_vehicle_small")]
		[Attributes.TranslationKey("VEHICLE")]
		Vehicle=3,
		[ImageAttribute("se_621_boat_small")]
		[Attributes.TranslationKey("BOAT")]
		Boat=4,
		[ImageAttribute("se_631_aircraft_small")]
		[Attributes.TranslationKey("AIRCRAFT")]
		Aircraft=5,
		/// <summary>
		/// Building's translation key is in mixed case, unlike the upper-case keys of the other
		/// tabs.
		/// </summary>
		[ImageAttribute("se_110_building_small")]
		[Attributes.TranslationKey("Building")]
		Building=6,
		[ImageAttribute("se_13_point_small")]
		[HeadAttribute("se_staff_root")]
		[Attributes.TranslationKey("POINT")]
		Point=7,
		[ImageAttribute("se_14_person_small")]
		[HeadAttribute("se_staff_3")]
		[Attributes.TranslationKey("PERSON")]
		Person=8,
		[ImageAttribute("se_18_danger_small")]
		[Attributes.TranslationKey("DANGER")]
		Danger=9,
		[ImageAttribute("se_18_other_small")]
		[HeadAttribute("se_staff_4")]
		[Attributes.TranslationKey("OTHER")]
		Other=10,

	}
}
