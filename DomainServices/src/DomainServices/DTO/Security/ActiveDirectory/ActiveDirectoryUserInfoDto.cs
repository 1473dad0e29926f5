/*
 * Active Directory user with SID, name, display name and a list of group strings.
 */
using System.Collections.Generic;

namespace DomainServices.Dto.Security.ActiveDirectory;

public class ActiveDirectoryUserInfoDto
{
    public string Sid { get; set; }
    public string Name { get; set; }
    public string DisplayName { get; set; }
    public List<string> Groups { get; set; }
}
