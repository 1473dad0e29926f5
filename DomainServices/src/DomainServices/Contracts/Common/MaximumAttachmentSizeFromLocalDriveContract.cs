namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt pro informace ohledně limitu velikosti souborů, které je možné nahrát do příkaz nebo mise.
/// </summary>
public class MaximumAttachmentSizeFromLocalDriveContract
{
    /// <summary>
    /// Celková velikost v bajtech.
    /// </summary>
    public double TotalSizeLimitInBytes { get; set; }

    /// <summary>
    /// Celková velikost v megabajtech.
    /// </summary>
    public double TotalSizeLimitInMegabytes { get; set; }

    /// <summary>
    /// Despite the megabyte naming, bytes use binary units: 10 gives 10 × 1,048,576 = 10,485,760
    /// bytes.
    /// </summary>
    public MaximumAttachmentSizeFromLocalDriveContract(double totalSizeLimitInMegabytes)
    {
        this.TotalSizeLimitInMegabytes = totalSizeLimitInMegabytes;
        this.TotalSizeLimitInBytes = ByteSizeLib.ByteSize.FromMebiBytes(totalSizeLimitInMegabytes).Bytes;
    }
}
