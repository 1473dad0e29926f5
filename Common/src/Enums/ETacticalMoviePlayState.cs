/*
 * Playback states of a tactical movie, each with a translation key; Playing is 0, so an
 * uninitialised value reads as Playing, and Error is 4.
 */
#region Using Directives

using Common.Attributes;

#endregion

namespace Enums
{
	[GenerateClientEnum]
	public enum ETacticalMoviePlayState
	{
		[TranslationKey("TacticalMoviePlayState_Playing")]
		Playing = 0,

		[TranslationKey("TacticalMoviePlayState_Paused")]
		Paused,

		[TranslationKey("TacticalMoviePlayState_Stopped")]
		Stopped,

		[TranslationKey("TacticalMoviePlayState_Seeking")]
		Seeking,

		[TranslationKey("TacticalMoviePlayState_Error")]
		Error
	}
}
