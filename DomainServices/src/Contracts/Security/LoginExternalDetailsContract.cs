/*
 * Result of an external login: login and department details, user id, site code and login name;
 * Success stays true unless set otherwise.
 */
using DomainServices.Contracts.Security;

namespace Contracts.Security;

public class LoginExternalDetailsContract
{
    public LoginExtendedDetailsContract LoginDetails { get; set; }
    public LoginDepartmentsWithChildrenInfoContract DepartmentsData { get; set; }
    public Guid UserId { get; set; }
    public string SiteCode { get; set; }
    public string Login { get; set; }

    public bool Success { get; set; } = true;
}
