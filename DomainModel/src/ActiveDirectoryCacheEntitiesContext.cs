/*
 * Entity Framework context bound to one site. The constructor captures the site id. Every save
 * stamps that id onto added or modified site-partitioned entities and then validates them by data
 * annotations. AddSiteIdFilter can attach query filters that limit reads of those entities to the
 * same site. All four SaveChanges overloads run the same pre-save step before the base call, so
 * synchronous and asynchronous saves behave alike.
 */
using Common.Exceptions;
using Common.Logging;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using DomainModel.Interfaces;
using DomainModel.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Query;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

namespace DomainModel
{
    public class ActiveDirectoryCacheEntitiesContext : BaseDbContext, ICoreEntitiesContext
    {
        /// <summary>
        /// Set from the site context in the constructor, which rejects an empty id; read by the
        /// save stamping and, through the filter expressions, by queries.
        /// </summary>
        protected Guid siteId;

        public virtual DbSet<ActiveDirectoryGroupCache> ActiveDirectoryGroupCache { get; set; }
        public virtual DbSet<ActiveDirectoryUserCache> ActiveDirectoryUserCache { get; set; }

        public virtual DbSet<User> Users { get; set; }


        /// <summary>
        /// The connection string comes from the CoreEntitiesContext setting. The provider passes a
        /// null dbConnection when no shared transaction is open, and the shared transaction's
        /// connection when one is.
        /// </summary>
        public ActiveDirectoryCacheEntitiesContext(ISiteContext siteContext, IDbContextConfigurationService configuration, ILogger logger, DbConnection dbConnection)
            : base(configuration.ConnectionStringConfig.CoreEntitiesContext, configuration, logger, dbConnection)
        {
            if (siteContext == null)
            {
                throw new CoreException("Error creating ActiveDirectoryCacheEntitiesContext object. SiteContext cannot be null.");
            }

            if (siteContext.SiteId == Guid.Empty)
            {
                throw new CoreException("Error creating ActiveDirectoryCacheEntitiesContext object. Site ID cannot be empty.");
            }

            siteId = siteContext.SiteId;
        }

        /// <summary>
        /// Filtering by site
        /// </summary>
        protected void AddSiteIdFilter(ModelBuilder modelBuilder)
        {
            // Types are matched by CLR assignability, so derived entity types appear next to their
            // bases; AddFilter later keeps only the roots of such chains.
            List<IMutableEntityType> entitiesWithPartitionedBySiteFiltering = GetEntityTypes<IPartitionedBySiteEntity>(modelBuilder);
            // The lambda refers to the siteId field of this context instance rather than to a
            // copied value.
            Expression<Func<IPartitionedBySiteEntity, bool>> expressionPartitionedBySiteEntity = e => e.SiteId == siteId;

            List<IMutableEntityType> entitiesWithOptionallyPartitionedBySiteFiltering = GetEntityTypes<IOptionallyPartitionedBySiteEntity>(modelBuilder);
            Expression<Func<IOptionallyPartitionedBySiteEntity, bool>> expressionOptionallyPartitionedBySiteEntity = e => e.SiteId == siteId;

            AddFilter(modelBuilder, entitiesWithPartitionedBySiteFiltering, expressionPartitionedBySiteEntity);
            AddFilter(modelBuilder, entitiesWithOptionallyPartitionedBySiteFiltering, expressionOptionallyPartitionedBySiteEntity);
        }

        /// <summary>
        /// Each overload stamps and validates first, so a validation failure throws before anything
        /// reaches the database.
        /// </summary>
        public override int SaveChanges()
        {
            OnBeforeSaveChanges();
            return base.SaveChanges();
        }

        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            OnBeforeSaveChanges();
            return base.SaveChanges(acceptAllChangesOnSuccess);
        }

        public override System.Threading.Tasks.Task<int> SaveChangesAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            OnBeforeSaveChanges();
            return base.SaveChangesAsync(cancellationToken);
        }

        public override System.Threading.Tasks.Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            OnBeforeSaveChanges();
            return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }
        /// <summary>
        /// Set Site ID
        /// </summary>
        private void OnBeforeSaveChanges()
        {
            // Only added and modified entries are stamped and validated; deleted and unchanged
            // ones are left as they are.
            var entityEntries = ChangeTracker.Entries().Where(e => e.State == EntityState.Added || e.State == EntityState.Modified).Select(e => e.Entity);
            foreach (var entityEntry in entityEntries)
            {
                if (siteId != Guid.Empty)
                {
                    // The mandatory interface is tested first, so an entity that implements both
                    // interfaces goes through this branch. Either way, its SiteId is overwritten
                    // with this context's site, whatever the caller set.
                    if (entityEntry is IPartitionedBySiteEntity partitionedEntityEntry)
                    {
                        partitionedEntityEntry.SiteId = siteId;
                    }
                    else if (entityEntry is IOptionallyPartitionedBySiteEntity optPartitionedEntityEntry)
                    {
                        optPartitionedEntityEntry.SiteId = siteId;
                    }
                }

                ValidationContext context = new ValidationContext(entityEntry);
                // With validateAllProperties set to true, every attribute is checked, and
                // IValidatableObject.Validate runs only if those checks pass. The first failure
                // throws ValidationException, which aborts the whole save.
                Validator.ValidateObject(entityEntry, context, true);
            }
        }
        /// <summary>
        /// Marks the entry Deleted explicitly before calling the base Remove, which leaves it
        /// Deleted; an entry that was only added is left for the base Remove to detach.
        /// </summary>
        public override EntityEntry<TEntity> Remove<TEntity>(TEntity entity)
        {
            var entry = Entry(entity);
            if (entry.State != EntityState.Added)
            {
                // For an entity that is not yet tracked, setting the state this way starts
                // tracking it as Deleted.
                entry.State = EntityState.Deleted;
            }
            return base.Remove(entity);
        }

        #region Helpers
        /// <summary>
        /// Rewrites an interface-typed predicate into one predicate per concrete entity type by
        /// replacing the interface parameter with a parameter of the entity's CLR type. Types whose
        /// base type is also in the list are skipped, because Entity Framework Core accepts query
        /// filters only on the root of an inheritance hierarchy, and derived types inherit the
        /// root's filter.
        /// </summary>
        private void AddFilter<T>(ModelBuilder modelBuilder, List<IMutableEntityType> partitionedEntityTypes, Expression<Func<T, bool>> expression)
        {
            foreach (var entityType in partitionedEntityTypes)
            {
                if (!partitionedEntityTypes.Contains(entityType.BaseType))
                {
                    var parameterType = Expression.Parameter(entityType.ClrType);
                    var expressionFilter = ReplacingExpressionVisitor.Replace(expression.Parameters.Single(), parameterType, expression.Body);
                    var lambdaExpression = Expression.Lambda(expressionFilter, parameterType);
                    modelBuilder.Entity(entityType.ClrType).HasQueryFilter(lambdaExpression);
                }
            }
        }
        private static List<IMutableEntityType> GetEntityTypes<T>(ModelBuilder modelBuilder)
        {
            return modelBuilder.Model.GetEntityTypes().Where(e => typeof(T).IsAssignableFrom(e.ClrType)).ToList();
        }
        #endregion
    }
}
