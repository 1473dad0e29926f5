namespace DomainServices.Contracts.DocumentArchive.Files;

/// <summary>
/// Kontrakt s výsledky nahrávání více souborů
/// </summary>
public class UploadMultipleFilesResultContract
{
    /// <summary>
    /// Úspěšně nahrané soubory
    /// </summary>
    public ICollection<SuccessfulFileOperationResultContract> SuccessfulUploads { get; set; }

    /// <summary>
    /// Chybně nahrané soubory s chybovými zprávami
    /// </summary>
    public ICollection<FailedFileOperationResultContract> FailedUploads { get; set; }

    /// <summary>
    /// Both lists start empty rather than null, so callers can add results without checking, and a
    /// batch with no files yields two empty lists.
    /// </summary>
    public UploadMultipleFilesResultContract()
    {
        SuccessfulUploads = new List<SuccessfulFileOperationResultContract>();
        FailedUploads = new List<FailedFileOperationResultContract>();
    }
}
