/*
 * Holds the outcome of a virus scan and the reported threat name.
 */
namespace DomainServices.Interfaces.Administration.VirusScanner;

public class VirusScanResult
{
    public bool IsClean { get; set; }
    public string ThreatName { get; set; }
}
