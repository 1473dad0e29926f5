/*
 * Describes a CMDX import request, whose file is either an upload or a document archive file id,
 * plus whether existing items are overwritten.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Administration.CmdxImport;

public class ImportCmdxFileContract : IValidatableObject
{
    public IFormFile UploadedAttachment { get; set; }
    public Guid? DocumentArchiveFileId { get; set; }
    public bool OverwriteExistingItems { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // Validation fails only when both sources are missing, so supplying both sources passes.
        if (UploadedAttachment == null && !DocumentArchiveFileId.HasValue)
        {
            ValidationErrorTranslation validationError = new()
            {
                TranslationKey = "CmdxImport_NoFileToImportError"
            };
            yield return new ValidationResult(validationError.ToString());
        }
    }
}
