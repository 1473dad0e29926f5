/*
 * Login request that also carries an Active Directory login name.
 */
namespace DomainServices.Contracts.Security;

public class ActiveDirectoryLoginContract : LoginContract, IActiveDirectoryContract
{
	public string ActiveDirectoryLogin { get; set; }
}
