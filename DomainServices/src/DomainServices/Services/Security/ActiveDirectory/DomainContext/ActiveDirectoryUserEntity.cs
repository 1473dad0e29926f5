/*
 * Describes a directory user, with each property tagged by its LDAP attribute. MemberOf starts
 * empty, so a user in no groups, or one loaded without that attribute, has an empty list.
 */
namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

public class ActiveDirectoryUserEntity
{
    public ActiveDirectoryUserEntity()
    {
        MemberOf = new List<string>();
    }

    [AdPropertyMapping("objectsid")]
    public string Sid { get; set; }

    [AdPropertyMapping("samaccountname")]
    public string Login { get; set; }

    [AdPropertyMapping("displayname")]
    public string DisplayName { get; set; }

    [AdPropertyMapping("memberof")]
    public List<string> MemberOf { get; set; }
}
