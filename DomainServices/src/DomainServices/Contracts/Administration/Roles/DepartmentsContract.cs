/*
 * Adds a parent id, an order number and child departments of the same type to the base department
 * fields, so departments can form a tree.
 */
using Common.Interfaces;

namespace DomainServices.Contracts.Administration.Roles;

public class DepartmentsContract : BaseDepartmentContract, IItemWithChildren<DepartmentsContract>, IItemWithParent, IOrderedEntity
{
    public Guid? ParentId { get; set; }
    public int Order { get; set; }
    public List<DepartmentsContract>? Children { get; set; }
}
