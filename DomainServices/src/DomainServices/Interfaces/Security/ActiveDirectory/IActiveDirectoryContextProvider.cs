/*
 * Declares getting an Active Directory context for a given domain name.
 */
using DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectoryContextProvider
{
    IActiveDirectoryContext GetContext(string domainName);
}
