/*
 * Small EF Core context over users, sites, license activations, user settings and user roles. It
 * opens the same CoreEntitiesContext connection string as the security context and adds no model
 * or save overrides, so its behavior comes from BaseDbContext. SiteEntitiesContextProvider creates
 * a new instance on each CreateDbContext call from the configuration and logger its constructor
 * stored.
 */
namespace DomainModel
{
    using global::Common.Entities.Interfaces;
    using global::Common.Enums;
    using DomainModel.Common;
    using DomainModel.Entitites;
    using DomainModel.Interfaces;
    using Framework.DataAccess.DataContext;
    using global::Common.Logging;
    using Microsoft.EntityFrameworkCore;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The Entities context.
    /// </summary>
    public class SiteEntitiesContext : BaseDbContext, ICoreEntitiesContext
    {
        #region DbSets

        public virtual DbSet<User> User { get; set; }

        public virtual DbSet<Site> Site { get; set; }

        public virtual DbSet<LicenseActivation> LicenseActivation { get; set; }

        public virtual DbSet<UserSetting> UserSettings { get; set; }

        public virtual DbSet<UserRole> UserRoles { get; set; }

        #endregion DbSets

        #region Constructors

        /// <summary>
        /// The CoreEntitiesContext key is shared with the security and synchronization contexts, so
        /// all of them read the same database; here the logger is a required argument.
        /// </summary>
        public SiteEntitiesContext(IDbContextConfigurationService configuration, ILogger logger)
            : base(configuration.ConnectionStringConfig.CoreEntitiesContext, configuration, logger)
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// Provides instances of <see cref="SiteEntitiesContext"/> class.
    /// </summary>
    public class SiteEntitiesContextProvider : DataContextProvider<SiteEntitiesContext>
    {
        private readonly IDbContextConfigurationService configuration;

        private readonly ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteEntitiesContextProvider" /> class.
        /// </summary>
        /// <param name="configuration">Database context configuration service.</param>
        /// <param name="logger">Logger.</param>
        public SiteEntitiesContextProvider(IDbContextConfigurationService configuration, ILogger logger)
        {
            this.configuration = configuration;
            this.logger = logger;
        }

        protected override SiteEntitiesContext CreateDbContext()
        {
            // No caller or site state is consulted, unlike the DataEntitiesContext provider, so
            // creation does not depend on who is calling.
            return new SiteEntitiesContext(this.configuration, this.logger);
        }
    }
}
