namespace DomainModel
{
    using global::Common;
    using DomainModel.Common;
    using Framework.DataAccess.DataContext;
    using global::Common.Logging;

    /// <summary>
    /// Provides instances of <see cref="SynchronizationConfigurationContext"/> class.
    /// </summary>
    public class SynchronizationConfigurationContextProvider : DataContextProvider<SynchronizationConfigurationContext>
    {
        private readonly IDbContextConfigurationService configuration;

        private readonly ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizationConfigurationContextProvider" /> class.
        /// </summary>
        /// <param name="configuration">Database context configuration service.</param>
        /// <param name="logger">Logger.</param>
        public SynchronizationConfigurationContextProvider(IDbContextConfigurationService configuration, ILogger logger)
        {
            this.configuration = configuration;
            this.logger = logger;
        }

        /// <summary>
        /// Each call returns a new context with the shared configuration and logger; disposal is
        /// the caller's.
        /// </summary>
        protected override SynchronizationConfigurationContext CreateDbContext()
        {
            return new SynchronizationConfigurationContext(this.configuration, this.logger);
        }
    }
}
