/*
 * Extends ListIdsContract with one flag, DeleteReceiverGroupsIfEmpty, which is sent along with the
 * listed ids in a role delete request.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.Users;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Contracts.Administration.Roles;

public class RoleDeleteContract : ListIdsContract
{
    public bool DeleteReceiverGroupsIfEmpty { get; set; }
}
