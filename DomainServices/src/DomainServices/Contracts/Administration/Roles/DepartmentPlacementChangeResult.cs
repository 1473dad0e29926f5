/*
 * Extends the common operation result with an optional list of departments named UpdatedOrder.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Roles;

public class DepartmentPlacementChangeResult : OperationResultContract
{
    public List<DepartmentsContract>? UpdatedOrder { get; set; }
}
