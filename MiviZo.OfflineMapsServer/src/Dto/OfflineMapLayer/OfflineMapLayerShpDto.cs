/*
 * Shp layer item holding a JSON string; an empty file name or null JSON throws
 * ArgumentNullException, while an empty JSON string is accepted.
 */
using System;

namespace MiviZo.OfflineMapsServer.Dto.OfflineMapLayer
{
    public class OfflineMapLayerShpDto : OfflineMapsServerRepositoryItemDto
    {
        public string ShpLayerJson { get; private set; }

        public OfflineMapLayerShpDto(string fileNameWithExtension, string shpJson) : base(fileNameWithExtension)
        {
            // The base constructor gets the name before this check runs, and the name is assigned
            // again once both checks pass.
            if (string.IsNullOrEmpty(fileNameWithExtension))
            {
                throw new ArgumentNullException(nameof(fileNameWithExtension));
            }

            if (shpJson == null)
            {
                throw new ArgumentNullException(nameof(shpJson));
            }

            FileNameWithExtension = fileNameWithExtension;
            ShpLayerJson = shpJson;
        }
    }
}
