/*
 * Request and result types for resolving Active Directory login details. The request holds a
 * Windows identity login and a site code, both fixed at construction. The result carries flags for
 * master and Active Directory connection problems, Active Directory user flags, the short and full
 * logins, the user type and subtype, a nested LoginContract and a log text.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Security;

public class LoginActiveDirectoryDetailsContract
{
	public bool IsNotConnectedToMaster { get; set; }
	public bool IsActiveDirectoryConnectionProblem { get; set; }
	public bool IsActiveDirectoryUser { get; set; }
	public string ActiveDirectoryLogin { get; set; }
	public string FullActiveDirectoryLogin { get; set; }
	public TypeOfUserEnum? TypeOfUser { get; set; }
	public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
	public LoginContract LoginInfo { get; set; }
	public bool IsOnlyActiveDirectoryUser { get; set; }
	public string Log { get; set; }
}

public class LoginActiveDirectoryDetailsRequestContract
{
	public string WindowsIdentityLogin { get; }
	public string SiteCode { get; }

	public LoginActiveDirectoryDetailsRequestContract(
		string windowsIdentityLogin,
		string siteCode)
	{
		WindowsIdentityLogin = windowsIdentityLogin;
		SiteCode = siteCode;
	}
}
