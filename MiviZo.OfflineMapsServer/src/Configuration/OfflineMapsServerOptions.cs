/*
 * Holds path settings as settable strings that stay null until assigned: a base path, subdirectory
 * names for maps and map layers and their processed forms, and a temporary base path.
 */
namespace MiviZo.OfflineMapsServer.Configuration
{
    public class OfflineMapsServerOptions
    {
        public const string ConfigKey = "OfflineMapsServer";

        public string BasePath { get; set; }
        public string MapsSubDirectory { get; set; }
        public string MapsProcessedSubDirectory { get; set; }
        public string MapLayersSubDirectory { get; set; }
        public string MapLayersProcessedSubDirectory { get; set; }
        public string BaseTempPath { get; set; }
    }
}
