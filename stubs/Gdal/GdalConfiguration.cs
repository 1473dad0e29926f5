// Stand-in for the GdalConfiguration helper that the GDAL bindings' native package adds to a project (not served by
// NuGet here). That helper points GDAL at its bundled native files; the system GDAL library (libgdal32) finds its own
// data and plugins, so there is nothing to set up.
namespace CommandX.Utils
{
    public static class GdalConfiguration
    {
        public static void ConfigureGdal()
        {
        }

        public static void ConfigureOgr()
        {
        }
    }
}
