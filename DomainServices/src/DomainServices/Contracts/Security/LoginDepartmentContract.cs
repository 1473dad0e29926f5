/*
 * Describes a department offered at login, with an optional parent; IItemWithParent.Id maps
 * explicitly to the inherited entity Id.
 */
using Common.Interfaces;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Security;

public class LoginDepartmentContract : BaseEntityContract, IItemWithParent
{
    public bool IsMain { get; set; }

    public int? DepartmentRights { get; set; }

    public Guid? ParentId { get; set; }

    Guid IItemWithParent.Id => base.Id;
}
