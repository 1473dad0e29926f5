/*
 * Holds a directory domain and resolves it lazily. The domain is looked up only when the LDAP path
 * is first requested, and Dispose releases it only if that lookup happened.
 */
using System.DirectoryServices.ActiveDirectory;
using Domain = System.DirectoryServices.ActiveDirectory.Domain;

namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

public class ActiveDirectoryDomain : IDisposable
{
    private DirectoryContext context;
    private Lazy<Domain> domain;
        
    public ActiveDirectoryDomain(string domainName)
    {
        context = new DirectoryContext(DirectoryContextType.Domain, domainName);
        domain = new Lazy<Domain>(() => Domain.GetDomain(context));
    }

    public string GetLdapPath()
    {
        return domain.Value.GetDirectoryEntry().Path;
    }

    public void Dispose()
    {
        // Checking IsValueCreated avoids contacting the domain just to dispose it.
        if (domain.IsValueCreated)
        {
            domain.Value.Dispose();
        }
    }
}
