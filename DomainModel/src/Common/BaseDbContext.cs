/*
 * Base Entity Framework Core context that hands option setup, model building and parameter
 * creation to an injected configuration service. The constructor reads the performance-logging
 * flag and the database provider from that service's connection settings, falling back to false
 * and SQL Server. OnConfiguring then applies the service's options and, when logging is enabled,
 * attaches command, connection and transaction interceptors.
 */
using Common;
using Common.Interfaces;
using Common.Logging;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using DomainModel.Entitites.Crm;
using DomainModel.Interceptors;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using System.Data.Common;

namespace DomainModel.Common
{
	public abstract class BaseDbContext : DbContext
	{
		#region Privat/protected member attribute

		protected readonly string connectionString;
		protected readonly IDbContextConfigurationService DbContextConfigurationServiceService;
		public DatabaseProvider DatabaseProvider => databaseProvider;

		/// <summary>
		/// This initial value is the fallback; the constructor replaces it only when the connection
		/// settings provide a provider.
		/// </summary>
		protected readonly DatabaseProvider databaseProvider = DatabaseProvider.SqlServer;

		/// <summary>
		/// Connection if already exist
		/// </summary>
		protected readonly DbConnection dbConnection;

		/// <summary>
		/// Logger instance
		/// </summary>
		protected readonly ILogger logger;

		/// <summary>
		/// Configuration... should the fetching SQL statements from the database and execution wall-time be logged 
		/// </summary>
		protected readonly bool useDbInterceptorsForPerformanceLogging;

		#endregion


		protected BaseDbContext(string connectionString, IDbContextConfigurationService dbContextConfigurationServiceService, ILogger logger = null, DbConnection dbConnection = null)
		{
			this.connectionString = connectionString;
			DbContextConfigurationServiceService = dbContextConfigurationServiceService;
			this.dbConnection = dbConnection;
			this.logger = logger;
			// A missing service or missing settings yields false, so the interceptors stay off.
			useDbInterceptorsForPerformanceLogging = DbContextConfigurationServiceService?.ConnectionStringConfig?.UseDbInterceptorsForPerformanceLogging ?? false;
			databaseProvider = DbContextConfigurationServiceService?.ConnectionStringConfig?.DatabaseProvider ?? databaseProvider;
		}

		protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
		{
			// The service is skipped when the builder already holds options, so options set
			// elsewhere are not overridden. The interceptors below are added either way.
			if (!optionsBuilder.IsConfigured)
			{
				DbContextConfigurationServiceService?.ConfigureDbContextOptions(connectionString, dbConnection, optionsBuilder);
			}

			// Both the flag and a logger are needed; without a logger the flag has no effect.
			if (useDbInterceptorsForPerformanceLogging && logger != null)
			{
				optionsBuilder.AddInterceptors(new CommandInterceptor(logger));
				optionsBuilder.AddInterceptors(new ConnectionInterceptor(logger));
				optionsBuilder.AddInterceptors(new TransactionInterceptor(logger));
			}
		}

		protected override void OnModelCreating(ModelBuilder modelBuilder)
		{
			base.OnModelCreating(modelBuilder);
			// Unlike in OnConfiguring, the service is dereferenced directly here, so model
			// building requires a non-null configuration service.
			DbContextConfigurationServiceService.OneModelCreatingBase(modelBuilder);
		}

		public object GetParameter(string name, object value) => DbContextConfigurationServiceService.GetDbParameter(name, value);
	}
}
