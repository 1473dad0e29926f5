/*
 * Hooks for configuring Entity Framework Core contexts. One method fills a DbContextOptionsBuilder
 * from a connection string and a DbConnection, and several apply model configuration to a
 * ModelBuilder for different contexts. GetDbParameter returns a parameter object for a name and a
 * value, and ConnectionStringConfig exposes the connection string configuration.
 */
using Common.Interfaces;
using Microsoft.EntityFrameworkCore;
using System.Data.Common;

namespace DomainModel.Common
{
    public interface IDbContextConfigurationService
    {
        void ConfigureDbContextOptions(string connectionString, DbConnection dbConnection, DbContextOptionsBuilder optionsBuilder);
        void OnModelCreating_DataEntitiesContext(ModelBuilder modelBuilder);
        void OneModelCreatingBase(ModelBuilder modelBuilder);
        object GetDbParameter(string name, object value);
        IConnectionStringConfiguration ConnectionStringConfig { get; }
        void OnModelCreating_ActiveDirectoryCacheEntitesContext(ModelBuilder modelBuilder);
        void OnModelCreating_GenericPropertiesDefaultValue(ModelBuilder modelBuilder);
    }
}
