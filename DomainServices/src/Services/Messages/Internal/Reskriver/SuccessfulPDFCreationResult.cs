/*
 * Returns the outcome of a successful PDF creation: the new file's id and metadata together with
 * its text in PDF, converted and raw forms.
 */
namespace Services.Messages.Internal.Reskriver;

using System;
using DomainServices.Contracts.DocumentArchive.Files;

public class SuccessfulPDFCreationResult
{
    public Guid CreatedFileId { get; set; }
    public GetFileMetadataResultContract CreatedFile { get; set; }
    public string PDFText { get; set; }
    public string ConvertedText { get; set; }
    public string RawText { get; set; }
}
