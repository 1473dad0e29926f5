using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Administration.Users;

/// <summary>
/// Synchronization service providing manipulation with site Active Directory settings.
/// </summary>
public interface IActiveDirectoryUserTypesService : IExportableEntityService<ActiveDirectoryUserTypesMappingsFormContract>, IUniqueEntityService
{
    /// <summary>
    /// Loads Active Directory user types mappings form data.
    /// </summary>
    Task<ActiveDirectoryUserTypesMappingsFormContract> GetUserTypesMappingsFormData();
    
    /// <summary>
    /// Modifies Active Directory user types mappings.
    /// </summary>
    /// <param name="userTypesMappingsContract">Active directory user types mappings.</param>
    
    Task<AddOperationResultContract> ModifyUserTypesMappings(ActiveDirectoryUserTypesMappingsContract userTypesMappingsContract);

    /// <summary>
    /// Modifies Active Directory user types mappings.
    /// </summary>
    /// <param name="userTypesMappingsContract">Active directory user typesmappings.</param>
    
    Task<AddOperationResultContract> ModifyUserTypesMappings(ActiveDirectoryUserTypesMappingsFormContract userTypesMappingsContract);
}
