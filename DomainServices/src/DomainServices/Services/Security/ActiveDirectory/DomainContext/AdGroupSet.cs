/*
 * Queries directory objects of class group and turns each search result into a group entity. The
 * base set decides which LDAP attributes are requested. Each attribute is then copied onto the
 * entity by a mapper keyed by the same name that the entity property's mapping attribute carries.
 */
using System.DirectoryServices;
using System.Security.Principal;

namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

public class AdGroupSet : AdSet<ActiveDirectoryGroupEntity>
{
    /// <summary>
    /// Used when no property was explicitly included: sid, name and parent groups, so the
    /// distinguished name and members stay unset unless asked for.
    /// </summary>
    protected override List<string> DefaultPropertiesToLoad
    {
        get
        {
            var list = new List<string>();
            list.Add(GetAdPropertyName(x => x.Sid));
            list.Add(GetAdPropertyName(x => x.Name));
            list.Add(GetAdPropertyName(x => x.ParentPaths));
            return list;
        }
    }

    protected override string Type => "group";

    private Dictionary<string, Action<SearchResult, ActiveDirectoryGroupEntity>> propertyMappings = new()
    {
        {
            "objectsid", (searchResult, objInfo) =>
            {
                // The sid arrives as a binary value and is converted to its textual S-1-... form.
                objInfo.Sid =
                    new SecurityIdentifier((byte[])searchResult.Properties["objectsid"][0], 0).Value;
            }
        },
        {
            "name", (searchResult, objInfo) =>
            {
                // Indexing [0] assumes the attribute has a value; a result without one throws.
                objInfo.Name = searchResult.Properties["name"][0].ToString();
            }
        },
        {
            "distinguishedname", (searchResult, objInfo) =>
            {
                objInfo.DistinguishedName = searchResult.Properties["distinguishedname"][0].ToString();
            }
        },
        {
            "member", (searchResult, objInfo) =>
            {
                // When the group has no members, the empty list from the constructor is kept
                // instead of being replaced.
                if (searchResult.Properties["member"].Count > 0)
                {
                    objInfo.MemberPaths = Enumerable.Range(0, searchResult.Properties["member"].Count)
                        .Select(x => (string)searchResult.Properties["member"][x]).ToList();
                }
            }
        },
        {
            "memberof", (searchResult, objInfo) =>
            {
                if (searchResult.Properties["memberof"].Count > 0)
                {
                    objInfo.ParentPaths = Enumerable.Range(0, searchResult.Properties["memberof"].Count)
                        .Select(x => (string)searchResult.Properties["memberof"][x]).ToList();
                }
            }
        }
    };

    public AdGroupSet(ActiveDirectoryDomain domain) : base(domain)
    {
    }

    protected override ActiveDirectoryGroupEntity ParseSingleResult(SearchResult searchResult)
    {
        var activeDirectoryGroupInfo = new ActiveDirectoryGroupEntity();
        foreach (var propertyToLoad in propertiesToLoad)
        {
            // Every requested attribute needs an entry in propertyMappings; one without a mapper
            // makes the dictionary lookup throw KeyNotFoundException.
            propertyMappings[propertyToLoad](searchResult, activeDirectoryGroupInfo);
        }

        return activeDirectoryGroupInfo;
    }
}
