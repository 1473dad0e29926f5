using DomainServices.Interfaces.Administration.VirusScanner;

namespace MiviZo.Services.VirusScanner;

// <summary>
// Represents an antivirus scanner that uses the .NET AntiVirus library to scan files.
// </summary>
public class DotNetAntivirusScanner : IVirusScanner
{
    // <summary>
    // Scans the specified file stream for viruses.
    // </summary>
    // <param name="fileStream">File content stream.</param>
    // <param name="fileName">Original file name.</param>
    // <param name="ct">Cancellation token.</param>
    // <returns>Scan result.</returns>
    public async Task<VirusScanResult> ScanAsync(Stream fileStream, string fileName, CancellationToken ct = default)
    {
        ArgumentNullException.ThrowIfNull(fileStream);
        ArgumentException.ThrowIfNullOrWhiteSpace(fileName);

        // The name is a new GUID plus the original extension, so concurrent scans never share a
        // file and the scanner still sees the file type. CreateNew throws rather than overwrite an
        // existing file.
        var temporaryFilePath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}{Path.GetExtension(fileName)}");

        try
        {
            // The write stream is disposed before scanning, so the file is complete and no longer
            // held open with FileShare.None.
            await using (var temporaryFileStream = new FileStream(temporaryFilePath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 81920, true))
            {
                await fileStream.CopyToAsync(temporaryFileStream, ct);
            }

            ct.ThrowIfCancellationRequested();

            // Any result other than VirusNotFound counts as not clean, and the enum name becomes
            // the threat name.
            var scanResult = new AntiVirus.Scanner().ScanAndClean(temporaryFilePath);

            return new VirusScanResult
            {
                IsClean = scanResult == AntiVirus.ScanResult.VirusNotFound,
                ThreatName = scanResult == AntiVirus.ScanResult.VirusNotFound ? null : scanResult.ToString()
            };
        }
        finally
        {
            // Runs on success, cancellation and failure alike, so no temporary copy is left
            // behind.
            if (File.Exists(temporaryFilePath))
            {
                File.Delete(temporaryFilePath);
            }
        }
    }
}
