/*
 * Repository item for an image map with a required start directory; the constructor throws
 * ArgumentNullException when the IsNullOrEmpty extension reports it empty, but an object
 * initializer can still reassign the init-only property.
 */
using System;
using Common.Extensions;

namespace MiviZo.OfflineMapsServer.Dto.OfflineMap
{
    public class OfflineMapImageDto : OfflineMapsServerRepositoryItemDto
    {
        public string StartDirectory { get; init; }

        public OfflineMapImageDto(string fileNameWithExtension, string startDirectory) : base(fileNameWithExtension)
        {
            if (startDirectory.IsNullOrEmpty())
            {
                throw new ArgumentNullException("OfflineMapImageDto.startDirectory");
            }

            StartDirectory = startDirectory;
        }
    }
}
