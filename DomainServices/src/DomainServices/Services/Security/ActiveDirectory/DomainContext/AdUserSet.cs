/*
 * Queries directory objects of class user and builds a user entity from each result. Every
 * requested LDAP attribute is copied through the mapper registered under that attribute's name.
 */
using System.DirectoryServices;
using System.Security.Principal;

namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

public class AdUserSet : AdSet<ActiveDirectoryUserEntity>
{
    /// <summary>
    /// Loaded when no property was included: sid, login, group memberships and display name.
    /// </summary>
    protected override List<string> DefaultPropertiesToLoad
    {
        get
        {
            var list = new List<string>();
            list.Add(GetAdPropertyName(x => x.Sid));
            list.Add(GetAdPropertyName(x => x.Login));
            list.Add(GetAdPropertyName(x => x.MemberOf));
            list.Add(GetAdPropertyName(x => x.DisplayName));
            return list;
        }
    }

    protected override string Type => "user";

    private Dictionary<string, Action<SearchResult, ActiveDirectoryUserEntity>> propertyMappings = new()
    {
        {
            "objectsid", (searchResult, objInfo) =>
            {
                // Converts the binary sid to its textual form.
                objInfo.Sid =
                    new SecurityIdentifier((byte[])searchResult.Properties["objectsid"][0], 0).Value;
            }
        },
        {
            "samaccountname", (searchResult, objInfo) =>
            {
                // Unlike the display name, the login must be present; a missing value throws on
                // [0].
                objInfo.Login = searchResult.Properties["samaccountname"][0].ToString();
            }
        },
        {
            "displayname", (searchResult, objInfo) =>
            {
                // The display name may be absent from a result, so a user without one gets null
                // rather than an exception.
                objInfo.DisplayName = searchResult.Properties["displayname"].Count > 0
                    ? searchResult.Properties["displayname"][0].ToString()
                    : null;
            }
        },
        {
            "memberof", (searchResult, objInfo) =>
            {
                // With no memberships, the constructor's empty list stays in place.
                if (searchResult.Properties["memberof"].Count > 0)
                {
                    objInfo.MemberOf = Enumerable.Range(0, searchResult.Properties["memberof"].Count)
                        .Select(x => (string)searchResult.Properties["memberof"][x]).ToList();
                }
            }
        }
    };

    public AdUserSet(ActiveDirectoryDomain domain) : base(domain)
    {
    }

    protected override ActiveDirectoryUserEntity ParseSingleResult(SearchResult searchResult)
    {
        var activeDirectoryUserInfo = new ActiveDirectoryUserEntity();
        foreach (var propertyToLoad in propertiesToLoad)
        {
            // Throws KeyNotFoundException for any included attribute that has no entry in
            // propertyMappings.
            propertyMappings[propertyToLoad](searchResult, activeDirectoryUserInfo);
        }

        return activeDirectoryUserInfo;
    }
}
