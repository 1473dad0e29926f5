/*
 * Accepts a license upload as a form file or a document archive file id, plus a key string, and
 * fails validation when neither file source is given.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Attributes;
using Interfaces.CommonServices;
using Licensing.Enums;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Administration.Licenses;

public class UploadLicenseContract : IValidatableObject, IFileContract
{
    public IFormFile? File { get; set; }
    public Guid? DocumentArchiveFileId { get; set; }
    public string Key { get; set; }
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // Key is not checked here. Only the file sources are checked, and the NoLicenseFile error
        // is yielded when both are absent.
        if (File == null && !DocumentArchiveFileId.HasValue)
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = EnumHelper.GetTranslationKey(LicenseVerificationResultEnum.NoLicenseFile)
            };
            yield return new ValidationResult(translation.ToString());
        }
    }
}
