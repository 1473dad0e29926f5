/*
 * Links a map layer file name and category to its stored document archive file by id.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.MapLayers
{
    public class MapLayerFileDto
    {
        public string FileName { get; set; }
        public FileCategoryEnum FileCategory { get; set; }
        public Guid DocumentArchiveFileId { get; set; }
    }
}
