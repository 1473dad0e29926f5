/*
 * Client database states, each tied to a translation key; Active is 0 and the rest count up
 * implicitly to NotDatabaseClient at 12.
 */
#region Using Directives

using Common.Attributes;

#endregion

namespace Enums
{
	[GenerateClientEnum]
	public enum ClientDataBaseState
	{
		/// <summary>
		/// Active is 0, so a default-initialised value of this type reads as Active.
		/// </summary>
		[TranslationKey("ClientDataBaseState_Active")]
		Active = 0,

		[TranslationKey("ClientDataBaseState_ResettingDataBase")]
		ResettingDataBase,

		[TranslationKey("ClientDataBaseState_WaitingInitialSync")]
		WaitingInitialSync,

		[TranslationKey("ClientDataBaseState_ErrorResettingDataBase")]
		ErrorResettingDataBase,

		[TranslationKey("ClientDataBaseState_GeneratingEvents")]
		GeneratingEvents,

		[TranslationKey("ClientDataBaseState_New")]
		New,

		[TranslationKey("ClientDataBaseState_Clean")]
		Clean,

		/// <summary>
		/// Updating is 7 and Update is 11; they are distinct members, so a stored value must be
		/// matched to the right one.
		/// </summary>
		[TranslationKey("ClientDataBaseState_Updating")]
		Updating,

		[TranslationKey("ClientDataBaseState_NotLoaded")]
		NotLoaded,

		[TranslationKey("ClientDataBaseState_Cancelled")]
		Cancelled,

		[TranslationKey("ClientDataBaseState_Uninstalled")]
		Uninstalled,

		[TranslationKey("ClientDataBaseState_Update")]
		Update,

		[TranslationKey("ClientDataBaseState_NotDatabaseClient")]
		NotDatabaseClient
	}
}
