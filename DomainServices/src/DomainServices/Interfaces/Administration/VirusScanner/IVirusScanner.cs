/*
 * Asynchronous, cancellable scanning of a file stream that carries a name.
 */
namespace DomainServices.Interfaces.Administration.VirusScanner;

public interface IVirusScanner
{
    Task<VirusScanResult> ScanAsync(Stream fileStream, string fileName, CancellationToken ct = default);
}
