/*
 * Declares internal validation of site add and edit contracts; both methods return nothing.
 */
using DomainServices.Contracts.Administration.Sites;

namespace DomainServices.Interfaces.Administration.Sites;

internal interface ISiteValidationSubservice
{
    void ValidateAddContract(AddSiteContract contract);
    void ValidateEditContract(EditSiteContract contract);
}
