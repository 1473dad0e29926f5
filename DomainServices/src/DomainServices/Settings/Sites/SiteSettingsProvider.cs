/*
 * Exposes the configured SiteSettings through the shared base settings provider.
 */
using DomainServices.Settings.Core;

namespace DomainServices.Settings.Sites
{
    internal class SiteSettingsProvider(SiteSettings settingsConfiguration) : BaseSettingsProvider<SiteSettings>(settingsConfiguration), ISiteSettingsProvider
    {
    }
}
