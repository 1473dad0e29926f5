/*
 * Offline map file formats, each tagged with its file extension through a Description attribute.
 * Values start at 1.
 */
using System.ComponentModel;

namespace MiviZo.OfflineMapsServer.Model.Enums;

public enum OfflineMapFormatEnum
{
    [Description(".mpk")]
    Mpk = 1,

    [Description(".osm")]
    Osm = 2,

    [Description(".tpk")]
    Tpk = 3,

    [Description(".vtpk")]
    Vtpk = 4
}
