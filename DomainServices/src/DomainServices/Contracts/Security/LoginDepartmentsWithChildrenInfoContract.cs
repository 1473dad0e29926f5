/*
 * Adds the departments as a tree, plus the login result, to the flat department info.
 */
namespace DomainServices.Contracts.Security;

public class LoginDepartmentsWithChildrenInfoContract : LoginDepartmentsInfoContract
{
    public IEnumerable<LoginDepartmentWithChildrenContract> DepartmentsTree { get; set; }

    public LoginResultContract LoginResult { get; set; }
}
