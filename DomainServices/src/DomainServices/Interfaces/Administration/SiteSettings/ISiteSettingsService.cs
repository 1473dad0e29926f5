using DomainServices.Contracts.Administration.SiteSettings;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.SiteSettings;

/// <summary>
/// Synchronization service providing manipulation with site settings.
/// </summary>
public interface ISiteSettingsService
{
    /// <summary>
    /// Get site settings.
    /// </summary>
    Task<SiteSettingsContract> GetAsync();

    /// <summary>
    /// Create or update given setting.
    /// </summary>
    /// <param name="modifyContract">Site settings.</param>
    Task<OperationResultContract> ModifyAsync(SiteSettingsContract modifyContract);
}
