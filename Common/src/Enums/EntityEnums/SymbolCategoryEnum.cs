/*
 * Symbol categories with explicit numbers. All is -1 and hidden, members 1 to 13 carry
 * BaseEnumeration translation keys, and None and 14 to 25 carry no attributes. Its numbering is
 * separate from SymbolCategoryAllEnum, so the same number names different categories in the two: 8
 * is CBuilding here but Verband there.
 */
using Common.Attributes;
using System;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnumAttribute]
	public enum SymbolCategoryEnum
	{
		/// <summary>
		/// -1 lies outside the range 0 to 25 used by every other member, and HiddenAttribute marks
		/// it as hidden.
		/// </summary>
		[HiddenAttribute]
		All = -1,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Fire))]
		Fire = 1,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_USAR))]
		USAR = 2,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_EMS))]
		EMS = 3,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Police))]
		Police = 4,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Army))]
		Army = 5,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Other))]
		Other = 6,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Action))]
		Action = 7,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_CBuilding))]
		CBuilding = 8,

		/// <summary>
		/// Named Command, while its translation key names Organogram.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Organogram))]
		Command = 9,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_People))]
		People = 10,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Resources))]
		Resources = 11,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_Active))]
		Active = 12,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SymbolCategoryEnum_ObjectManagement))]
		ObjectManagement = 13,

		/// <summary>
		/// Zero is the default value of this enum type.
		/// </summary>
		None = 0,
		ABC_Symbol = 14,
		Rescue_Symbol = 15,
		Logistics_Symbol = 16,
		Ambulancy_Symbol = 17,
		F_Symbol = 18,
		Medical_Alert_Symbol = 19,
		Medical_Symbol = 20,
		Subsidiary_Symbol = 21,
		Additional_Symbol = 22,
		Task_Symbol = 23,
		Start_Symbol = 24,
		CUSTOM = 25

	}
}
