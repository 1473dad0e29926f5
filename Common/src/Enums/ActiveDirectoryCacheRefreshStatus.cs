using Common.Attributes;

namespace Common.Enums
{
	/// <summary>
	/// Enum of Active Directory cache refresh status.
	/// </summary>
	public enum ActiveDirectoryCacheRefreshStatus
	{
		/// <summary>
		/// Refresh has been started.
		/// </summary>
		[TranslationKey("Administration_ActiveDirectorySettings_ActiveDirectoryCacheRefreshStatus_Started")]
		Started = 1,

		/// <summary>
		/// Refresh is in progress.
		/// </summary>
		[TranslationKey("Administration_ActiveDirectorySettings_ActiveDirectoryCacheRefreshStatus_InProgress")]
		InProgress = 2,

		/// <summary>
		/// Refresh has been completed.
		/// </summary>
		[TranslationKey("Administration_ActiveDirectorySettings_ActiveDirectoryCacheRefreshStatus_Completed")]
		Completed = 3,

		/// <summary>
		/// Refresh has failed.
		/// </summary>
		[TranslationKey("Administration_ActiveDirectorySettings_ActiveDirectoryCacheRefreshStatus_Failed")]
		Failed = 4,
	}
}
