/*
 * Symbol types numbered implicitly from Sector at 1 to Damage at 14.
 */
namespace Common.Enums.EntityEnums
{
	public enum XamlSymbolTypeEnum
	{
		Sector = 1,

		Radioactive,

		Un,

		Diamond,

		Marker,

		User,

		Resource,

		Organogram,

		Victim,

		Police,

		Hospital,

		Persons,

		Mission,

		Damage,
	}
}
