using Common.Attributes;
using System.ComponentModel;

namespace Common.Enums
{
	/// <summary>
	/// Represents assessment of CommandX entities.
	/// </summary>
	public enum CommandXPortalAccess
	{
		/// <summary>
		/// shows all items.
		/// </summary>
		[Description("All")]
		All = 0,

		/// <summary>
		/// shows that item is private.
		/// </summary>
		[TranslationKey("PortalAccess_Private")]
		Private = 1,

		/// <summary>
		/// shows that item is shared.
		/// </summary>
		[TranslationKey("PortalAccess_Shared")]
		Shared = 2,

		/// <summary>
		/// shows that item is organisational wide.
		/// </summary>
		[TranslationKey("PortalAccess_Organization")]
		Organization = 3,

		/// <summary>
		/// shows that item is public.
		/// </summary>
		[TranslationKey("PortalAccess_Public")]
		Public = 4,
	}
}
