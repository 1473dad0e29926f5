/*
 * Provides per-site session data contexts and operations on three synchronization dictionaries,
 * which are created once from the factory in the constructor. GetUserSessionDataContext builds a
 * new context over the site snapshot for the given or current security context. The exception is
 * when the current async flow already holds a shared context in the AsyncLocal slot; then that
 * shared context is returned. GetSharedUserSessionDataContext sets up that shared context. The
 * outermost wrapper in a flow creates and stores it, nested wrappers reuse it, and only the
 * outermost one commits and clears it on dispose. Every context built here uses the same injected
 * operation store.
 */
using Microsoft.AspNetCore.Http;
using DomainModel.Security;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Synchronization.Session;
using Common.Exceptions;
using System;
using System.Collections.Concurrent;

namespace MiviZo.Infrastructure.UserSession.Services;

internal class UserSessionProvider : IUserSessionProvider
{
    private readonly ISynchronizationSessionDataFactory sharedDataFactory;
    private readonly ISecurityContextProvider securityContextProvider;
    private readonly IUserSessionDataContextOperationStore userSessionDataContextOperationStore;
    private readonly IHttpContextEndpointMetadataUtilityService httpContextEndpointMetadataUtilityService;

    /// <summary>
    /// Each async flow sees its own value. The shared wrapper sets it synchronously in its
    /// constructor, so the calling flow and the code it runs or awaits afterwards see it.
    /// </summary>
    private readonly AsyncLocal<IUserSessionDataContext?> sharedUserSessionDataContext;

    private readonly SynchronizationSessionDictionary<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>> userSessionDictionary;
    private readonly SynchronizationSessionDictionary<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> userOpenRolesAndMissionsDictionary;
    private readonly SynchronizationSessionDictionary<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> mobileUserOpenRolesAndMissionsDictionary;

    public UserSessionProvider(ISynchronizationSessionDataFactory sharedDataFactory,
        ISecurityContextProvider securityContextProvider,
        IUserSessionDataContextOperationStore userSessionDataContextOperationStore,
        IHttpContextEndpointMetadataUtilityService httpContextEndpointMetadataUtilityService)
    {
        this.sharedDataFactory = sharedDataFactory;
        this.securityContextProvider = securityContextProvider;
        this.userSessionDataContextOperationStore = userSessionDataContextOperationStore;
        this.httpContextEndpointMetadataUtilityService = httpContextEndpointMetadataUtilityService;

        sharedUserSessionDataContext = new AsyncLocal<IUserSessionDataContext?>();

        // Each getter below starts a new operation on one of these dictionary objects, which live
        // as long as the provider.
        userSessionDictionary = this.sharedDataFactory.CreateDictionary<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>>(ESessionDictionaryType.UserSessionDictionary);
        userOpenRolesAndMissionsDictionary = this.sharedDataFactory.CreateDictionary<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>>(ESessionDictionaryType.UserRolesAndMissionsDictionary);
        mobileUserOpenRolesAndMissionsDictionary = this.sharedDataFactory.CreateDictionary<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>>(ESessionDictionaryType.MobileUserRolesAndMissionsDictionary);
    }

    #region IUserSessionProvider

    /// <inheritdoc />
    public SynchronizationSessionOperation<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetUserOpenRolesAndMissionsDictionary(bool forceOverwrite = false)
    {
        return userOpenRolesAndMissionsDictionary.BeginOperation(forceOverwrite);
    }

    /// <inheritdoc />
    public SynchronizationSessionOperation<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetMobileUserOpenRolesAndMissionsDictionary(bool forceOverwrite = false)
    {
        return mobileUserOpenRolesAndMissionsDictionary.BeginOperation(forceOverwrite);
    }

    /// <inheritdoc />
    public SynchronizationSessionOperation<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>> GetUserSessionDictionary(bool forceOverwrite = false)
    {
        return userSessionDictionary.BeginOperation(forceOverwrite);
    }

    /// <inheritdoc />
    public async Task<IUserSessionDataContext> GetUserSessionDataContext(ISecurityContext securityContext,
        bool forceOverwrite = false)
    {
        // Only a security context that also implements ISiteContext carries a site id. Any other
        // context, including null, throws CoreException before the snapshot is fetched.
        if (securityContext is not ISiteContext siteSecurityContext)
        {
            throw new CoreException("Error creating UserSessionDataContext object. SiteContext cannot be null");
        }

        var sitedUserSessionDataSnapshot =
                    await sharedDataFactory.GetSitedUserSessionDataSnapshot(siteSecurityContext.SiteId);

        return new UserSessionDataContext(sitedUserSessionDataSnapshot, userSessionDataContextOperationStore,
            httpContextEndpointMetadataUtilityService);
    }

    /// <summary>
    /// Prefers the current flow's shared context, so code inside a shared scope gets the
    /// non-disposing wrapper and disposing it does not commit. Otherwise the method resolves the
    /// current security context and builds a new context, which the caller must dispose.
    /// </summary>
    public async Task<IUserSessionDataContext> GetUserSessionDataContext(bool forceOverwrite = false)
    {
        if (sharedUserSessionDataContext.Value != null)
        {
            return sharedUserSessionDataContext.Value;
        }

        var securityContext = securityContextProvider.Get();

        return await GetUserSessionDataContext(securityContext, forceOverwrite);   
    }

    /// <inheritdoc />
    public IUserSessionDataContext GetSharedUserSessionDataContext(bool forceOverwrite = false)
    {
        // The caller must dispose the returned wrapper so that the outermost wrapper in the flow
        // commits and clears the shared slot.
        return new SharedUserSessionDataContext(this, forceOverwrite);
    }
    #endregion

    #region SharedUserSessionDataContext
    /// <summary>
    /// Acts as a scope over the flow's shared context: at construction it records whether a shared
    /// context already existed and later uses that flag to decide whether it owns disposal.
    /// </summary>
    private class SharedUserSessionDataContext : UserSessionDataContextDecorator
    {
        private bool alreadyShared;
        private readonly UserSessionProvider userSessionProvider;

        public SharedUserSessionDataContext(UserSessionProvider userSessionProvider, bool forceOverwrite)
        {
            this.userSessionProvider = userSessionProvider;

            // The flag is read before anything is stored. When it is false,
            // GetUserSessionDataContext below finds an empty slot and builds a new
            // UserSessionDataContext.
            alreadyShared = this.userSessionProvider.sharedUserSessionDataContext.Value != null;
            if (!alreadyShared)
            {
                // Blocks on the async call because a constructor cannot await. An exception, such
                // as CoreException for a context with no site, surfaces from the constructor and
                // leaves the slot empty.
                var dataContext = this.userSessionProvider.GetUserSessionDataContext(forceOverwrite)
                    .GetAwaiter().GetResult();
                // Others in the flow get the non-disposing wrapper, so disposing them leaves the
                // buffered operations for this owner, which keeps the real context so that it can
                // commit.
                this.userSessionProvider.sharedUserSessionDataContext.Value =
                    new NonDisposableUserSessionDataContextDecorator(dataContext);
                userSessionDataContext = dataContext;
            }
            else
            {
                // A nested scope wraps the stored non-disposing wrapper, so disposing it commits
                // nothing.
                userSessionDataContext = this.userSessionProvider.sharedUserSessionDataContext.Value!;
            }
        }

        public override ValueTask DisposeAsync()
        {
            if (!alreadyShared)
            {
                // The slot is cleared first, so a later call in this flow builds a fresh context.
                // Then the real context commits its site's operations; the cast holds because that
                // context was built as a UserSessionDataContext.
                userSessionProvider.sharedUserSessionDataContext.Value = null;
                return ((IAsyncDisposable)userSessionDataContext).DisposeAsync();
            }
            // A nested scope returns an already completed ValueTask and leaves the slot in place.
            return default;
        }
    }
    #endregion
}
