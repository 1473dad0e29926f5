/*
 * Triage categories with translation keys; the four numbered ones also carry a Display name in
 * Roman numerals. Values run from 1 to 7 implicitly, then PsychosocialSupport is set to 9, leaving
 * 8 unused.
 */
using System.ComponentModel.DataAnnotations;
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimTriageEnum
	{
		[TranslationKey("VictimTriage_T1")]
		[Display(Name = "T I")]
		First = 1,

		[TranslationKey("VictimTriage_T2")]
		[Display(Name = "T II")]
		Second,

		[TranslationKey("VictimTriage_T3")]
		[Display(Name = "T III")]
		Third,

		[TranslationKey("VictimTriage_T4")]
		[Display(Name = "T IV")]
		Fourth,

		[TranslationKey("VictimTriage_Dead")]
		Dead,

		/// <summary>
		/// None is 6, not 0.
		/// </summary>
		[TranslationKey("VictimTriage_None")]
		None,

		[TranslationKey("VictimTriage_Involved")]
		Involved,

		[TranslationKey("VictimTriage_PsychosocialSupport")]
		PsychosocialSupport = 9
	}
}
