using System.IO;
using Microsoft.Extensions.Configuration;
using Common.Interfaces;
using Common;

namespace DomainModel.PostgresMigrations.ContextFactory
{
    /// <summary>
    /// Builds database settings for the EF tooling outside the running application, so no host
    /// configuration or DI container is available.
    /// </summary>
    internal static class DesignTimeConfigurationHelper
    {
        /// <summary>
        /// Retrieves the CommandX configuration settings from a JSON file in the current directory.
        /// </summary>
        /// <remarks>This method expects a configuration file named "CommandXSettings.json" to be present
        /// in the current working directory. If the file is not found, an exception is thrown.</remarks>
        /// <returns>An <see cref="IConfiguration"/> instance that represents the CommandX settings loaded from "CommandXSettings.json" in the current directory.</returns>
        /// <exception cref="FileNotFoundException">Thrown if the specified configuration file does not exist in the current directory.</exception>
        private static IConfiguration GetCommandXConfiguration()
        {
            var JsonConfigurationName = "CommandXSettings.json";
            // The path resolves against the working directory the EF command runs in, not the
            // assembly location, so the command has to be run from the folder holding the settings
            // file.
            var folderName = Directory.GetCurrentDirectory();

            var fileLoc = Path.Combine(folderName, JsonConfigurationName);

            // The check happens up front so the error names the folder that was searched.
            if (!System.IO.File.Exists(fileLoc))
            {
                throw new 
                    FileNotFoundException(
                    $"Configuration file '{JsonConfigurationName}' not found in " +
                    $"current Folder {folderName}.");
            }


            // AddJsonFile treats the file as required here, so a missing or malformed file stops
            // the build.
            return new ConfigurationBuilder()
                          .SetBasePath(folderName)
                          .AddJsonFile(JsonConfigurationName)
                          .Build();
        }



        /// <summary>
        /// Retrieves the connection string configuration for the CommandX application.
        /// </summary>
        /// <returns>An <see cref="IConnectionStringConfiguration"/> instance containing the connection string settings loaded
        /// from the CommandX configuration.</returns>
        private static IConnectionStringConfiguration GetConnectionStringConfiguration()
        {

            var config = GetCommandXConfiguration();

            // The second argument is passed as null because this design-time path has nothing to
            // supply for it.
            return new ConnectionStringConfiguration(config, null);

        }


        public static DbContextConfigurationServicePostgres GetDbProvider()
        {
            var connectionStringConfiguration = GetConnectionStringConfiguration();


            // Only the connection string settings are supplied; the first dependency is left null
            // in this design-time path.
            return new DbContextConfigurationServicePostgres(null,
                connectionStringConfiguration);


        }
    }

	/// <summary>
	/// Used only when running database migrations and generating migration files.
	/// </summary>
	public class DesignTimeDataEntitiesContextFactory :
		Microsoft.EntityFrameworkCore.Design.IDesignTimeDbContextFactory<DataEntitiesContext>
	{
		/// <summary>
		/// Creates the context required for migrations, using the connection settings
		/// loaded from "CommandXSettings.json" in the current directory.
		/// This is used by the ef cli command to generate the migration files.
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public DataEntitiesContext CreateDbContext(string[] args)
		{
            // Throws FileNotFoundException when the settings file is missing, which aborts the
            // migration command.
            DbContextConfigurationServicePostgres options = 
                DesignTimeConfigurationHelper.GetDbProvider();


			return new DataEntitiesContext(options);
		}
	}

	
}
