/*
 * Identifies individual victim fields by number, starting with Number at 1 and counting up
 * implicitly to ModifyTriageInfo at 29. Because the values are implicit, inserting a member
 * mid-list shifts every later value and changes what any stored number refers to.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimFieldEnum
	{
		[TranslationKey("VictimFieldEnum_Number")]
		Number = 1,

		[TranslationKey("VictimFieldEnum_TriageEnum")]
		TriageEnum,

		[TranslationKey("VictimFieldEnum_TriageDate")]
		TriageDate,

		[TranslationKey("VictimFieldEnum_CollectionPointTriageId")]
		CollectionPointTriageId,

		[TranslationKey("VictimFieldEnum_Age")]
		Age,

		[TranslationKey("VictimFieldEnum_GenderAgeEnum")]
		GenderAgeEnum,

		[TranslationKey("VictimFieldEnum_GenderEnum")]
		GenderEnum,

		[TranslationKey("VictimFieldEnum_AgeEnum")]
		AgeEnum,

		[TranslationKey("VictimFieldEnum_SectorId")]
		SectorId,

		[TranslationKey("VictimFieldEnum_FoundAtMapAddress")]
		FoundAtMapAddress,

		[TranslationKey("VictimFieldEnum_CurrentMapAddress")]
		CurrentMapAddress,

		[TranslationKey("VictimFieldEnum_TimelineLocationSymbolEnum")]
		TimelineLocationSymbolEnum,

		[TranslationKey("VictimFieldEnum_LandmarkObjectId")]
		LandmarkObjectId,

		[TranslationKey("VictimFieldEnum_TransportResourceId")]
		TransportResourceId,

		[TranslationKey("VictimFieldEnum_DoctorResourceId")]
		DoctorResourceId,

		/// <summary>
		/// HBlutdruck through OxygenSaturation take keys from the Victims_Parameters_ group rather
		/// than the VictimFieldEnum_ prefix.
		/// </summary>
		[TranslationKey("Victims_Parameters_highBlutdruck")]
		HBlutdruck,

		[TranslationKey("Victims_Parameters_LowBlutdruck")]
		LBlutdruck,

		[TranslationKey("Victims_Parameters_Pulse")]
		Pulse,

		[TranslationKey("Victims_Parameters_Temperature")]
		Temperature,

		[TranslationKey("Victims_Parameters_BloodSugar")]
		BloodSugar,

		[TranslationKey("Victims_Parameters_RespiratoryRate")]
		RespiratoryRate,

		[TranslationKey("Victims_Parameters_OxygenSaturation")]
		OxygenSaturation,
		/// <summary>
		/// From here on the members carry no translation key; TfpInitialTriage is 23 and
		/// ModifyTriageInfo is 29.
		/// </summary>
		TfpInitialTriage,
		TfpCurrentTriage,
		MarkRetag,
		TriageAfterEvaluation,
		TriageDuringEvaluation,
		TransferredDestination,
		ModifyTriageInfo
	}
}
