/*
 * Creates a new ActiveDirectoryContext for a given domain name on each call, with no caching.
 */
using System;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;
using DomainServices.Services.Security.ActiveDirectory.DomainContext;

namespace DomainServices.Services.Security.ActiveDirectory;

public class ActiveDirectoryContextProvider : IActiveDirectoryContextProvider
{
    public IActiveDirectoryContext GetContext(string domainName)
    {
        // Both null and empty names raise ArgumentNullException, not ArgumentException.
        if (string.IsNullOrEmpty(domainName))
        {
            throw new ArgumentNullException("domainName");
        }

        return new ActiveDirectoryContext(domainName);
    }
}
