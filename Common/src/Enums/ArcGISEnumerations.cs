using Common.Attributes;

namespace Common.Enums
{
	/// <summary>
	/// ArcGIS Authentication type.
	/// </summary>

	[GenerateClientEnum]
	public enum ArcGISAuthenticationTypeEnum
	{
		/// <summary>
		/// LDAP.
		/// </summary>
		[TranslationKey("Administration_ArcGISAccount_ArcGISAuthenticationType_LDAP")]
		LDAP = 1,

		/// <summary>
		/// IWA.
		/// </summary>
		[TranslationKey("Administration_ArcGISAccount_ArcGISAuthenticationType_IWA")]
		IWA = 2,
		NotSelected = 0,
		Token = 3
	}

	/// <summary>
	/// ArcGIS connection target.
	/// </summary>
	[GenerateClientEnum]
	public enum ArcGISConnectionTargetEnum
	{
		/// <summary>
		/// None.
		/// </summary>
		[TranslationKey("ArcGISConnectionTargetEnum_None")]
		None = 0,

		/// <summary>
		/// ArcGIS Online.
		/// </summary>
		[TranslationKey("ArcGISConnectionTargetEnum_ArcGISOnline")]
		ArcGISOnline = 1,

		/// <summary>
		/// ArcGIS Enterprise - SSO.
		/// </summary>
		[TranslationKey("ArcGISConnectionTargetEnum_ArcGISEnterprise_SSO")]
		ArcGISEnterpriseSSO = 2,

		/// <summary>
		/// ArcGIS Enterprise - User credentials.
		/// </summary>
		[TranslationKey("ArcGISConnectionTargetEnum_ArcGISEnterprise_UserCredentials")]
		ArcGISEnterpriseUserCredentials = 3,
	}
}
