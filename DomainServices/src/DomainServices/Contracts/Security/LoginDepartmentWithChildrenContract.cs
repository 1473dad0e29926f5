/*
 * Extends the login department with ordered child departments so departments can form a tree; the
 * parent interface Id again maps to the base Id.
 */
using Common.Interfaces;

namespace DomainServices.Contracts.Security;

public class LoginDepartmentWithChildrenContract : LoginDepartmentContract, IItemWithChildren<LoginDepartmentWithChildrenContract>, IItemWithParent, IOrderedEntity
{
    public List<LoginDepartmentWithChildrenContract> Children { get; set; }

    public int Order { get; set; }

    Guid IItemWithParent.Id => base.Id;
}
