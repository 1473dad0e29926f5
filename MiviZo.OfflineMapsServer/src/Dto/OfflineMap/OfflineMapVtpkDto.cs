/*
 * Vtpk repository item whose start directory is read-only after construction; a null or empty
 * directory throws ArgumentNullException, and the base constructor has already run by then.
 */
using System;

namespace MiviZo.OfflineMapsServer.Dto.OfflineMap
{
    public class OfflineMapVtpkDto : OfflineMapsServerRepositoryItemDto
    {
        public string StartDirectory { get; }

        public OfflineMapVtpkDto(string fileNameWithExtension, string startDirectory) : base(fileNameWithExtension)
        {
            if (string.IsNullOrEmpty(startDirectory))
            {
                throw new ArgumentNullException(nameof(startDirectory));
            }

            StartDirectory = startDirectory;
        }
    }
}
