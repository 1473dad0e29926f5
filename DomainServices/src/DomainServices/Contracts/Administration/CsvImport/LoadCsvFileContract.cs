/*
 * Describes a CSV file to read: the object type, delimiter, header flag, encoding, and the file as
 * either an upload or a document archive id.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Enums.EntityEnums;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Administration.CsvImport;

public class LoadCsvFileContract : IValidatableObject, IFileContract
{
    public CsvImportObjectTypeEnum ImportObjectType { get; set; }
    public string Delimiter { get; set; }
    public bool HasHeaderRecord { get; set; }
    public IFormFile File { get; set; }
    public Guid? DocumentArchiveFileId { get; set; }
    public CsvImportFileEncodingEnum Encoding { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // Validation fails only when both sources are missing, and the message is the
        // ValidationErrorTranslation for the key turned into a string.
        if (File == null && !DocumentArchiveFileId.HasValue)
        {
            ValidationErrorTranslation validationError = new()
            {
                TranslationKey = "CsvImport_NoFileToImportError"
            };
            yield return new ValidationResult(validationError.ToString());
        }
    }
}
