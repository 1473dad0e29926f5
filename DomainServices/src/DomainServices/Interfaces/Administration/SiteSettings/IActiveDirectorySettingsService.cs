using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Administration.SiteSettings;

/// <summary>
/// Synchronization service providing manipulation with site Active Directory settings.
/// </summary>
public interface IActiveDirectorySettingsService : IExportableEntityService<ActiveDirectorySettingsContract>, IUniqueEntityService
{
    /// <summary>
    /// Load Active Directory specific settings.
    /// </summary>
    Task<ActiveDirectorySettingsContract> GetActiveDirectorySettingsAsync();

    /// <summary>
    /// Modify Active Directory specific settings.
    /// </summary>
    /// <param name="modifyContract">Active Directory specific settings.</param>
    Task<AddOperationResultContract> ModifyActiveDirectorySettingsAsync(ActiveDirectorySettingsContract modifyContract);

    /// <summary>
    /// Run User synchronization job.
    /// </summary>
    Task<RunActiveDirectorySynchronizationContract> RunActiveDirectorySynchronization();
}
