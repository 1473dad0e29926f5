/*
 * Video stream types a resource can provide, numbered 1 to 4, each with a SharedResources
 * translation key for its display name.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnumAttribute]
	public enum ResourceStreamTypeEnum
	{
		[TranslationKeyAttribute(nameof(Translation.SharedResources.Enum_ResourceStreamType_Rgb))]
		RGB = 1,

		[TranslationKeyAttribute(nameof(Translation.SharedResources.Enum_ResourceStreamType_Ir))]
		IR = 2,

		[TranslationKeyAttribute(nameof(Translation.SharedResources.Enum_ResourceStreamType_Fpv))]
		FPV = 3,
		
		[TranslationKeyAttribute(nameof(Translation.SharedResources.Enum_ResourceStreamType_BraneMexLive))]
		BraneMexLive = 4
	}
}
