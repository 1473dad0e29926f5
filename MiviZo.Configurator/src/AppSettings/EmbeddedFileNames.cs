/*
 * Names of the embedded resources holding default settings and the unmodified configuration
 * script.
 */
namespace MiviZo.Configurator.AppSettings
{
    public class EmbeddedFileNames
    {
        public string DefaultCommandXSettings { get; set; }
        public string ConfigurationJsVirgin { get; set; }
    }
}
