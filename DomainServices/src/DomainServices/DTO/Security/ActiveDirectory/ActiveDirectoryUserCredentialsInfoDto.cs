/*
 * Active Directory user name and domain name.
 */
namespace DomainServices.Dto.Security.ActiveDirectory;

public class ActiveDirectoryUserCredentialsInfoDto
{
    public string UserName {get;set;}
    public string DomainName {get;set;}

    /// <summary>
    /// Both names must be non-empty; whitespace-only names still pass, since only null and empty
    /// are rejected.
    /// </summary>
    public bool IsValid()
    {
        return !string.IsNullOrEmpty(UserName)&& !string.IsNullOrEmpty(DomainName);
    }
}
