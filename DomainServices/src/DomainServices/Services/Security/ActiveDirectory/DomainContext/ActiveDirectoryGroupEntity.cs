/*
 * Describes a directory group, with each property tagged by the LDAP attribute it is read from.
 * The lists start empty, so groups with no members or parent groups, or loaded without those
 * attributes, still have non-null lists.
 */
namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

public class ActiveDirectoryGroupEntity
{
    public ActiveDirectoryGroupEntity()
    {
        MemberPaths = new List<string>();
        ParentPaths = new List<string>();
    }

    [AdPropertyMapping("objectsid")]
    public string Sid { get; set; }

    [AdPropertyMapping("name")]
    public string Name { get; set; }

    [AdPropertyMapping("memberof")]
    public List<string> ParentPaths { get; set; }

    [AdPropertyMapping("distinguishedname")]
    public string DistinguishedName { get; set; }

    [AdPropertyMapping("member")]
    public List<string> MemberPaths { get; set; }
}
