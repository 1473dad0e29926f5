/*
 * Declares site administration: synchronous add and edit forms and site list, and asynchronous add
 * and edit that return an operation result.
 */
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.Sites;

public interface ISiteService
{
    SiteAddFormContract GetAddForm();
    IEnumerable<GetSiteContract> GetAll();
    SiteEditFormContract GetEditForm(Guid siteId);
    Task<OperationResultContract> Add(AddSiteContract addContract);
    Task<OperationResultContract> Edit(EditSiteContract editContract);
}
