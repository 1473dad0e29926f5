/*
 * Kml layer item holding a JSON string; an empty file name or null JSON throws
 * ArgumentNullException, while an empty JSON string is accepted.
 */
using System;

namespace MiviZo.OfflineMapsServer.Dto.OfflineMapLayer
{
    public class OfflineMapLayerKmlDto : OfflineMapsServerRepositoryItemDto
    {
        public string KmlLayerJson { get; private set; }
        public OfflineMapLayerKmlDto(string fileNameWithExtension, string kmlJson) : base(fileNameWithExtension)
        {
            // The base constructor gets the name before this check runs, and the name is assigned
            // again once both checks pass.
            if (string.IsNullOrEmpty(fileNameWithExtension))
            {
                throw new ArgumentNullException(nameof(fileNameWithExtension));
            }

            if (kmlJson == null)
            {
                throw new ArgumentNullException(nameof(kmlJson));
            }

            FileNameWithExtension = fileNameWithExtension;
            KmlLayerJson = kmlJson;
        }
    }
}
