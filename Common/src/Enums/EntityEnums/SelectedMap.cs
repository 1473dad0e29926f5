/*
 * Map kinds; the numbers skip 2 and 3, so the values are not contiguous.
 */
namespace Common.Enums.EntityEnums
{
	public enum SelectedMap
	{
		Esri = 1,
		Static = 4,
		Whiteboard = 5,
		WMS = 6
	}
}
