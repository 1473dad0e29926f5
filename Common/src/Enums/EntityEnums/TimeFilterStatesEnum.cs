using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Time filter in hours. A member's value is the look-back in hours, for example 12 for
	/// Minus12h. All is 0, meaning no time limit.
	/// </summary>
	[GenerateClientEnum]
	public enum TimeFilterStatesEnum
	{
		/// <summary>
		/// Can be also null
		/// </summary>
		All = 0,
		Minus12h = 12,
		Minus24h = 24,

	}
}
