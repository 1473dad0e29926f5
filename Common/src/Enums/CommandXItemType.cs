using Common.Attributes;
using System.ComponentModel;

namespace Common.Enums
{
	/// <summary>
	/// Enum for webmap / webservice type
	/// </summary>
	public enum CommandXItemType
	{
		/// <summary>
		/// Every Item SUppported in System
		/// </summary>
		[Description("All")]
		All = 0,

		/// <summary>
		/// WebMap Item
		/// </summary>
		[TranslationKey("PortalItemType_WebMap")]
		WebMap = 1,

		/// <summary>
		/// MapService Item
		/// </summary>
		[TranslationKey("PortalItemType_MapService")]
		MapService = 2,

		/// <summary>
		/// ImageService Item
		/// </summary>
		[TranslationKey("PortalItemType_ImageService")]
		ImageService = 3,

		/// <summary>
		/// FeatureService Item
		/// </summary>
		[TranslationKey("PortalItemType_FeatureService")]
		FeatureService = 4,

		/// <summary>
		/// WMS Item
		/// </summary>
		[TranslationKey("PortalItemType_WMS")]
		WMS = 5,

		/// <summary>
		/// KML Item
		/// </summary>
		[TranslationKey("PortalItemType_KML")]
		KML = 6,

		/// <summary>
		/// FeatureCollection Item
		/// </summary>
		[TranslationKey("PortalItemType_FeatureCollection")]
		FeatureCollection = 7,

		/// <summary>
		/// Other Item
		/// </summary>
		[TranslationKey("PortalItemType_Other")]
		Other = 8,
	}
}
