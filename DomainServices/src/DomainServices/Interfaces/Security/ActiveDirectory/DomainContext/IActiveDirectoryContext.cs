/*
 * Exposes queryable user-entity and group-entity sets through one disposable context.
 */
using DomainServices.Services.Security.ActiveDirectory.DomainContext;

namespace DomainServices.Interfaces.Security.ActiveDirectory.DomainContext;

public interface IActiveDirectoryContext : IDisposable
{
    IAdSet<ActiveDirectoryUserEntity> Users { get; }

    IAdSet<ActiveDirectoryGroupEntity> Groups { get; }
}
