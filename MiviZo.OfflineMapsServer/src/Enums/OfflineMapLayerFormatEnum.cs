/*
 * Lists the map-layer file formats with their extensions and processable flags. Kml and Shp are
 * marked processable; S57 is not.
 */
using MiviZo.OfflineMapsServer.Common.Attributes;

namespace MiviZo.OfflineMapsServer.Enums;

public enum OfflineMapLayerFormatEnum
{
    [FileTypeProcessable(true)]
    [FileNameExtension(".kml")]
    Kml = 1,

    [FileNameExtension(".s57")]
    [FileTypeProcessable(false)]
    S57 = 2,
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".shp")]
    Shp = 3,
}
