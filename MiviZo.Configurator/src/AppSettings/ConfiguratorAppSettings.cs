/*
 * Typed options bound from the "Configurator" section: file paths, embedded resource names, a
 * replacement pattern and two sets of connection strings.
 */
namespace MiviZo.Configurator.AppSettings
{
    public class ConfiguratorAppSettings
    {
        /// <summary>
        /// Name of the configuration section these settings bind to.
        /// </summary>
        public const string ConfigKey = "Configurator";
        public CommandXWebConfigFilesRelativePaths CommandXWebConfigFilesRelativePaths { get; set; }
        
        public EmbeddedFileNames EmbeddedFileNames { get; set; }
        
        public ReplacePatterns ReplacementPatterns { get; set; }

        public LocalConnectionStrings LocalConnectionStrings { get; set; }

        /// <summary>
        /// Uses the same three-context shape as LocalConnectionStrings, one string each for core,
        /// archive and log.
        /// </summary>
        public LocalConnectionStrings PostgreSqlConnectionStrings { get; set; }
    }
}
