using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.DefaultMapSettings;

/// <summary>
/// Defines a service for working with default map settings.
/// </summary>
public interface IDefaultMapSettingsService
{
    /// <summary>
    /// Returns null when no default map settings are stored.
    /// </summary>
    Task<DefaultMapSettingsContract?> GetAsync();

    /// <summary>
    /// Built-in defaults, available without any database access.
    /// </summary>
    DefaultMapSettingsContract GetDefault();

    /// <summary>
    /// Saves the default map settings and reports the result.
    /// </summary>
    Task<OperationResultContract> AddAsync(DefaultMapSettingsContract mapSettingsContract);
}
