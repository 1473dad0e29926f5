/*
 * Offline layer formats with their extensions as Descriptions. Kml is 1, then S57 is 2 and Shp is
 * 3.
 */
using System.ComponentModel;

namespace MiviZo.OfflineMapsServer.Model.Enums;

public enum OfflineMapLayerFormatEnum
{
    [Description(".kml")]
    Kml = 1,

    [Description(".s57")]
    S57,

    [Description(".shp")]
    Shp
}
