/*
 * Weather conditions numbered 1 to 5, starting with Clear.
 */
namespace Common.Enums.EntityEnums
{
	public enum SSRWeatherEnum
	{
		Clear = 1,
		Raining = 2,
		Snowing = 3,
		Foggy = 4,
		Windy = 5
	}
}
