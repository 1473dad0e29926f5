/*
 * Builds a SQL Server context configuration service for design-time tools. It reads
 * CommandXSettings.json from the current working directory, wraps it in a connection string
 * configuration, and hands that on. Each call reads the file again, and nothing is cached.
 */
using Common;
using Common.Interfaces;
using DomainModel.Common;
using DomainModel.Migrations.SqlServer;
using Microsoft.Extensions.Configuration;

namespace DomainModel.PostgresMigrations.ContextFactory;

/// <summary>
/// Helper class for loading configuration and building DbContext at design time.
/// </summary>
// ReSharper disable once InconsistentNaming
internal static class DesignTimeConfigurationHelper
{
    private static IConfiguration GetCommandXConfiguration()
    {
        var settingsFileName = "CommandXSettings.json";
        // The file is looked up where the tool is started, not where the assembly lives.
        var currentDirectory = Directory.GetCurrentDirectory();
        var configFilePath = Path.Combine(currentDirectory, settingsFileName);
        // Checking first gives an error that names the working directory, which shows at once when
        // a tool was run from the wrong folder.
        if (!File.Exists(configFilePath))
        {
            throw new FileNotFoundException(
                $"Configuration file '{settingsFileName}' not found in current Folder {currentDirectory}.");
        }

        return new ConfigurationBuilder()
            .SetBasePath(currentDirectory)
            .AddJsonFile(settingsFileName)
            .Build();
    }


    private static IConnectionStringConfiguration GetConnectionStringConfiguration()
    {
        var commandXConfiguration = GetCommandXConfiguration();
        return new ConnectionStringConfiguration(commandXConfiguration, null);
    }

    /// <summary>
    /// Creates DbContextConfigurationService based on database settings from configuration.
    /// </summary>
    public static DbContextConfigurationServiceSqlServer GetDbProvider()
    {
        var connectionStringConfiguration = GetConnectionStringConfiguration();
        return new DbContextConfigurationServiceSqlServer(null,
            connectionStringConfiguration);
    }
}
