/*
 * Cached Active Directory user data, holding only the display name.
 */
namespace DomainServices.Dto.Security.ActiveDirectory;

public class ActiveDirectoryUserCacheInfoDto
{
    public string DisplayName { get; set; }
}
