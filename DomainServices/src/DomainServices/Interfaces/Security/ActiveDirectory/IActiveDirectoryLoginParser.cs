/*
 * Declares login helpers: a full domain user name into a credentials DTO, a domain and login into
 * one string, an asynchronous site-scoped check, and a string comparison.
 */
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectoryLoginParser
{
    ActiveDirectoryUserCredentialsInfoDto ParseUserCredentials(string fullDomainUserName);

    string PrepareFullActiveDirectoryLogin(string domainName, string userLogin);

    Task<bool> CheckIfParsedLoginIsValid(string loginToParse, string userLogin, string siteCode);

    bool CheckAreEqualAndNotEmpty(string value, string valueToCompare);
}
