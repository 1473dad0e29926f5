/*
 * Holds the relative paths of the web client's configuration script, its index page and the
 * settings file.
 */
namespace MiviZo.Configurator.AppSettings
{
    public class CommandXWebConfigFilesRelativePaths
    {
        public string ConfigurationJs { get; set; }
        public string IndexHtml { get; set; }
        public string CommandXSettingsFile { get; set; }
    }
}
