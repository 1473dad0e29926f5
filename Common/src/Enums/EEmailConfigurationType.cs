/*
 * Email configuration kinds, each with a translation key: MailServer is 0, the default value, and
 * ExchangeOAuth is 1.
 */
using Common.Attributes;

namespace Enums
{
	[GenerateClientEnum]
	public enum EEmailConfigurationType
	{
		[TranslationKey("EEmailConfigurationType_MailServer")]
		MailServer = 0,

		[TranslationKey("EEmailConfigurationType_ExchangeOAuth")]
		ExchangeOAuth = 1
	}
}
