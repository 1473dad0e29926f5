using Common.Attributes;

namespace Common.Enums
{
	/// <summary>
	/// Representing log priority. For this enum attribute was created for possibility to translate localisation IDs.
	/// </summary>
	public enum ErrorPriorityEnum
	{
		/// <summary>
		/// Represents all severities.
		/// So that ui control do not to be customized.
		/// Then the value 0 shuold not be used in db query.
		/// </summary>
		[TranslationKey("ErrorPriorityEnum_All")]
		[Hidden]
		All = -1,

		/// <summary>
		/// Normal level.
		/// </summary>
		[TranslationKey("ErrorPriorityEnum_Normal")]
		Normal = 0,

		/// <summary>
		/// Low level.
		/// </summary>
		[TranslationKey("ErrorPriorityEnum_Low")]
		Low = 1,

		/// <summary>
		/// High level.
		/// </summary>
		[TranslationKey("ErrorPriorityEnum_High")]
		High = 2,
	}
}
