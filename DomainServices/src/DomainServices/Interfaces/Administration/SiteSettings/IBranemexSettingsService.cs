using DomainServices.Contracts.Common;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Interfaces.Administration.SiteSettings;

/// <summary>
/// Service providing manipulation with site Branemex status settings.
/// </summary>
public interface IBranemexSettingsService
{
    /// <summary>
    /// Saves the Branemex status setting for the site.
    /// </summary>
    Task<OperationResultContract> UpdateBranemexStatus(BranemexStatusSetting branemexStatus);
    /// <summary>
    /// Reads the current Branemex status setting.
    /// </summary>
    Task<BranemexStatusSetting> GetBranemexStatus();
    /// <summary>
    /// Pushes site BranemexStatusSetting value for client - DataTransfer component.
    /// </summary>
    Task<OperationResultContract> PushBranemexStatusToClient();
}
