/*
 * Lists the map file formats, each tagged with its file-name extension and a processable flag. Mpk
 * and Osm are marked not processable. The other eight, from Tpk to Pdf, are marked processable,
 * and Jpeg/Jpg and Tif/Tiff are separate members, one for each extension.
 */
using MiviZo.OfflineMapsServer.Common.Attributes;

namespace MiviZo.OfflineMapsServer.Enums;

public enum OfflineMapFormatEnum
{
    [FileTypeProcessable(false)]
    [FileNameExtension(".mpk")]
    Mpk = 1,
    
    [FileTypeProcessable(false)]
    [FileNameExtension(".osm")]
    Osm = 2,
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".tpk")]
    Tpk = 3,

    [FileTypeProcessable(true)]
    [FileNameExtension(".vtpk")]
    Vtpk = 4,
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".png")]
    Png = 5,
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".jpeg")]
    Jpeg = 6,
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".jpg")]
    Jpg = 7,
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".tif")]
    Tif = 8,
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".tiff")]
    Tiff = 9,
    
    
    [FileTypeProcessable(true)]
    [FileNameExtension(".pdf")]
    Pdf = 10,
}
