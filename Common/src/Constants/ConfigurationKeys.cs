namespace Common.Constants;

/// <summary>
/// Configuration key constants.
/// </summary>
public static class ConfigurationKeys
{
	/// <summary>
	/// This configuration key is using, if active directory authentication is enabled or disabled.
	/// </summary>
	public const string UseActiveDirectoryAuthenticationKey = "UseActiveDirectoryAuthentication";

	/// <summary>
	/// Configuration key constant to enable OAuth-only authentication mode.
	/// When enabled, password-based login is disabled and all authentication must use OAuth tokens.
	/// </summary>
	public const string UseOAuthOnlyAuthentication = "UseOAuthOnlyAuthentication";
}
