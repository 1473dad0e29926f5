/*
 * Hands out site-bound cache contexts and coordinates a nestable transaction that is kept in the
 * provider's own fields. The first BeginTransaction creates a private context and a database
 * transaction and stores both. Later calls made while that transaction is open get wrappers whose
 * commit, rollback and dispose do nothing, so only the outermost wrapper decides the outcome. Each
 * Get builds a new context that joins the open transaction, so BeginTransaction must come before
 * Get for the work to be transactional.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using Common.Exceptions;
using Common.Logging;
using DomainModel.Common;
using DomainModel.Interfaces;
using DomainModel.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace DomainModel
{
    public class ActiveDirectoryCacheEntitiesContextProvider : IActiveDirectoryCacheEntitiesContextProvider
    {
        private readonly ISecurityContextProvider _securityContextProvider;
        private readonly IDbContextConfigurationService _configuration;
        private readonly ILogger _logger;

        /// <summary>
        /// Hold the outermost transaction and the context that started it. They are null whenever
        /// no wrapper is open and are shared by every wrapper this provider creates.
        /// </summary>
        private ActiveDirectoryCacheEntitiesContext sharedContextScope;
        private IDbContextTransaction sharedContextTransation;

        private class SharedActiveDirectoryCacheEntitiesContextTransaction : IDbContextTransaction
        {
            private readonly bool alreadyShared;
            private readonly ActiveDirectoryCacheEntitiesContextProvider contextProvider;

            /// <summary>
            /// Reads the provider's current shared transaction, so this is only available until the
            /// outermost wrapper is disposed and the field is cleared.
            /// </summary>
            public Guid TransactionId => contextProvider.sharedContextTransation.TransactionId;

            public SharedActiveDirectoryCacheEntitiesContextTransaction(ActiveDirectoryCacheEntitiesContextProvider contextProvider)
            {
                this.contextProvider = contextProvider;
                // Decided once, at construction: a wrapper created while another is open stays a
                // passive inner wrapper for its whole life.
                this.alreadyShared = contextProvider.sharedContextTransation != null;

                if (!alreadyShared)
                {
                    // The scope context is created while the transaction field is still null, so
                    // it opens its own connection, and its transaction becomes the one that later
                    // contexts join.
                    contextProvider.sharedContextScope = contextProvider.CreateDbContext();
                    contextProvider.sharedContextTransation = contextProvider.sharedContextScope.Database.BeginTransaction();
                }
            }

            public void Commit()
            {
                // An inner wrapper's Commit does nothing; changes are committed only when the
                // outermost wrapper commits.
                if (alreadyShared == false)
                {
                    contextProvider.sharedContextTransation.Commit();
                }
            }

            public async Task CommitAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                if (alreadyShared == false)
                {
                    await contextProvider.sharedContextTransation.CommitAsync(cancellationToken);
                }
            }

            public void Dispose()
            {
                if (alreadyShared == false)
                {
                    // Only the outermost wrapper tears down. The transaction is disposed before
                    // its context, and clearing both fields lets the next BeginTransaction start
                    // afresh.
                    contextProvider.sharedContextTransation.Dispose();
                    contextProvider.sharedContextTransation = null;

                    contextProvider.sharedContextScope.Dispose();
                    contextProvider.sharedContextScope = null;
                }
            }

            public async ValueTask DisposeAsync()
            {
                if (alreadyShared == false)
                {
                    await contextProvider.sharedContextTransation.DisposeAsync();
                    contextProvider.sharedContextTransation = null;

                    await contextProvider.sharedContextScope.DisposeAsync();
                    contextProvider.sharedContextScope = null;
                }
            }

            public void Rollback()
            {
                if (alreadyShared == false)
                {
                    contextProvider.sharedContextTransation.Rollback();
                }
            }

            public async Task RollbackAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                if (alreadyShared == false)
                {
                    await contextProvider.sharedContextTransation.RollbackAsync(cancellationToken);
                }
            }
        }

        #region Constructor
        public ActiveDirectoryCacheEntitiesContextProvider(ISecurityContextProvider securityContextProvider, IDbContextConfigurationService configuration, ILogger logger)
        {
            _securityContextProvider = securityContextProvider;
            _configuration = configuration;
            _logger = logger;
        }
        #endregion

        #region Private methods
        private ActiveDirectoryCacheEntitiesContext CreateDbContext()
        {
            // Only a security context that is also a site context can produce a context; any other
            // kind, including null, falls through to the exception.
            var securityContext = _securityContextProvider.Get();
            if (securityContext is ISiteContext)
            {
                var existingTransaction = sharedContextTransation?.GetDbTransaction();
                var dbContext = new ActiveDirectoryCacheEntitiesContext(securityContext as ISiteContext, _configuration, _logger, existingTransaction?.Connection);

                // Besides sharing the connection, UseTransaction enlists the new context in the
                // open transaction, so its saves commit or roll back with it.
                if (existingTransaction != null)
                {
                    dbContext.Database.UseTransaction(existingTransaction);
                }

                return dbContext;
            }

            throw new CoreException("Site context is required in order to create DataEntitiesContext class instance.");
        }
        #endregion

        #region IActiveDirectoryCacheEntitiesContextProvider Members
        public IDbContextTransaction BeginTransaction()
        {
            return new SharedActiveDirectoryCacheEntitiesContextTransaction(this);
        }

        /// <summary>
        /// Returns a new context on every call; the shared scope context itself is never handed
        /// out.
        /// </summary>
        public ActiveDirectoryCacheEntitiesContext Get()
        {
            return CreateDbContext();
        }
        #endregion
    }
}
