/*
 * Bundles user and group queries over one directory domain. Both sets share the same domain
 * object, and disposing the context disposes that domain, so neither set should be used
 * afterwards.
 */
using DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;

namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

public class ActiveDirectoryContext : IActiveDirectoryContext
{
    private ActiveDirectoryDomain domain;

    public IAdSet<ActiveDirectoryGroupEntity> Groups { get; }

    public IAdSet<ActiveDirectoryUserEntity> Users { get; }

    public ActiveDirectoryContext(string domainName)
    {
        domain = new ActiveDirectoryDomain(domainName);
        Users = new AdUserSet(domain);
        Groups = new AdGroupSet(domain);
    }

    public void Dispose()
    {
        domain.Dispose();
    }
}
