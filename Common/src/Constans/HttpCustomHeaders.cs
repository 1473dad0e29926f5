namespace Common.Constans;

/// <summary>
/// Static constants of custom HTTP headers.
/// </summary>
public static class HttpCustomHeaders
{
	/// <summary>
	/// Header key for current mission id.
	/// </summary>
	public const string CurrentMissionIdHeader = "x-current-mission-id";

	/// <summary>
	/// Header key for current role id.
	/// </summary>
	public const string CurrentRoleIdHeader = "x-current-role-id";

	/// <summary>
	/// Header key for current ui language.
	/// </summary>
	public const string CurrenUiLanguageHeader = "x-current-ui-language";
}
