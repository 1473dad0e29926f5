using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.Sites
{
    public interface ISiteSettingsProvider : ISettingsProvider<SiteSettings>
    {
    }
}
