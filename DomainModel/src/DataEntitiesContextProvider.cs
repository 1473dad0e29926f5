/*
 * Builds a DataEntitiesContext for whoever is the current caller by overriding CreateDbContext
 * from DataContextProvider. It reads the security context and passes the site context, the
 * caller's UserId and the injected services into the new context. The dependencies sit in readonly
 * fields that the constructor sets once. Creation fails with CoreException when the current
 * security context is not a site context.
 */
namespace DomainModel
{
    using global::Common;
    using MiviZo.Infrastructure.UserSession.Interfaces;
    using global::Common;
    using global::Common.Exceptions;
    using Framework.DataAccess.DataContext;
    using DomainModel.Common;
    using DomainModel.Interfaces;
    using DomainModel.Security;
    using global::Common.Logging;

    /// <summary>
    /// Provides instances of <see cref="DataEntitiesContext"/> class.
    /// </summary>
    public class DataEntitiesContextProvider : DataContextProvider<DataEntitiesContext>
    {
        private readonly ISecurityContextProvider securityContextProvider;

        private readonly IDbContextConfigurationService configuration;

        private readonly ILogger logger;

        private readonly ILogHistoryProvider logHistoryProvider;

        private readonly IExternalAccessManager externalAccessManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataEntitiesContextProvider" /> class.
        /// </summary>
        /// <param name="securityContextProvider">Security context provider.</param>
        /// <param name="configuration">Database context configuration service.</param>
        /// <param name="logger">Logger.</param>
        public DataEntitiesContextProvider(ISecurityContextProvider securityContextProvider, IDbContextConfigurationService configuration, ILogger logger, ILogHistoryProvider logHistoryProvider, IExternalAccessManager externalAccessManager)
        {
            this.securityContextProvider = securityContextProvider;
            this.configuration = configuration;
            this.logger = logger;
            this.logHistoryProvider = logHistoryProvider;
            this.externalAccessManager = externalAccessManager;
        }

        protected override DataEntitiesContext CreateDbContext()
        {
            // The security context is fetched on every call, so each new context is bound to
            // whichever caller is current at that moment.
            ISecurityContext securityContext = this.securityContextProvider.Get();

            // The pattern both tests the type and binds siteContext; a null security context fails
            // the test and falls through to the throw.
            if (securityContext is ISiteContext siteContext)
            {
                return new DataEntitiesContext(siteContext, this.externalAccessManager, this.configuration, this.logger, securityContext.UserId, this.logHistoryProvider);
            }

            // Reached when the security context is null or does not implement ISiteContext.
            throw new CoreException("Site context is required in order to create DataEntitiesContext class instance.");
        }
    }
}
