/*
 * Declares the same login details lookup as the Active Directory proxy, by Windows login and site
 * code.
 */
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security;

public interface IActiveDirectoryLoginDetailsService
{
    Task<LoginActiveDirectoryDetailsContract> GetLoginActiveDirectoryDetailsAsync(string windowsIdentityLogin, string siteCode);
}
