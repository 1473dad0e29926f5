/*
 * Holds one connection string each for the core, document archive and log contexts.
 */
namespace MiviZo.Configurator.AppSettings
{
    public class LocalConnectionStrings
    {
        public string CoreEntitiesContext { get; set; }
        public string DocumentArchiveContext { get; set; }
        public string LogEntitiesContext { get; set; }
    }
}
