using Common.Attributes;
using System.ComponentModel;

namespace Common.Enums
{
	/// <summary>
	/// This enum determines which kind of users is displayed at the "View active users" dialog
	/// </summary>
	[GenerateClientEnum]
	public enum ActiveUserFilterEnum
	{
		/// <summary>
		/// All users are displayed.
		/// </summary>
		[Description("All")]
		DisplayAll = 0,

		/// <summary>
		/// Only Users are displayed.
		/// </summary>
		[TranslationKey("ActiveUsersFilter_Users")]
		DisplayUsers = 1,

		/// <summary>
		/// Only administrators are displayed.
		/// </summary>
		[TranslationKey("ActiveUsersFilter_Administrators")]
		DisplayAdministrators = 2,

		/// <summary>
		/// All Users and Administrators are displayed.
		/// </summary>
		[TranslationKey("ActiveUsersFilter_UsersAndAdministrators")]
		DisplayUsersAndAdministrators = 3,

		/// <summary>
		/// User of SystemUsersGroup
		/// </summary>
		[TranslationKey("ActiveUsersFilter_SystemUsers")]
		DisplaySystemUsers = 4,
	}
}
