/*
 * Holds the pattern used to replace the configuration script reference in the index page.
 */
namespace MiviZo.Configurator.AppSettings
{
    public class ReplacePatterns
    {
        public string IndexHtmlConfigurationJsReplacementPattern { get; set; }
    }
}
