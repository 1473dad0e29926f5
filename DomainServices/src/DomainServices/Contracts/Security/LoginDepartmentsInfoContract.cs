/*
 * Lists login departments and flags whether any department is defined.
 */
namespace DomainServices.Contracts.Security;

public class LoginDepartmentsInfoContract
{
    public IEnumerable<LoginDepartmentContract> Departments { get; set; }

    public bool IsAnyDepartmentDefined { get; set; }
}
