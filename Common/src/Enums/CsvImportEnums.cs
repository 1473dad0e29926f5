using Common.Attributes;

namespace Common.Enums
{
	/// <summary>
	///  Options for custom error responses for single records of a api csv import request.
	/// </summary>
	[GenerateClientEnum]
	public enum CsvImportCustomErrorEnum
	{
		/// <summary>
		/// Could Not Find ResourceType By Id.
		/// </summary>
		CouldNotFindResourceTypeById = 1,

		/// <summary>
		/// Resurcetype cannot be resolved via unique combination of EffectiveServiceType and Servicetype.
		/// </summary>
		CouldNotFindResourceTypeByNameAndServiceType,

		/// <summary>
		/// Required fields do not match mapped values.
		/// </summary>
		CouldNotFindMappedValue,

		/// <summary>
		/// Numbers can not be parsed.
		/// </summary>
		NumbersDoNotMatch,
	}

	/// <summary>
	///  Options to specify datatype for a csv field.
	/// </summary>
	public enum CsvFieldTypeEnum
	{
		/// <summary>
		/// Text.
		/// </summary>
		[TranslationKey("CSVTemplateTypeEnum_Text")]
		Text = 1,

		/// <summary>
		/// Number.
		/// </summary>
		[TranslationKey("CSVTemplateTypeEnum_Number")]
		Number,

		/// <summary>
		/// Bool.
		/// </summary>
		[TranslationKey("CSVTemplateTypeEnum_Bool")]
		Bool,

		/// <summary>
		/// Enum.
		/// </summary>
		[TranslationKey("CSVTemplateTypeEnum_Enum")]
		Enum,
	}
}
