using DomainServices.Contracts.Administration.Sites;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.Sites;

/// <summary>
/// Synchronization service providing CRUD operations for site administrator
/// </summary>
public interface ISiteAdminService
{
    /// <summary>
    /// Save site to database.
    /// </summary>
    /// <param name="contract">Site administrator to save.</param>
    Task<OperationResultContract> EditAsync(SiteAdminInputFormContract contract);

    /// <summary>
    /// Returns all site administrators.
    /// </summary>
    Task<IList<GetSiteAdminsContract>> GetAllAsync();

    /// <summary>
    /// Adds a site administrator and returns the result of the add operation.
    /// </summary>
    Task<AddOperationResultContract> AddAsync(SiteAdminInputFormContract contract);
}
