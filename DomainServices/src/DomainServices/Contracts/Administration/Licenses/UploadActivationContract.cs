/*
 * Accepts an activation upload either as a form file or as a document archive file id, and fails
 * validation when neither is given.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Attributes;
using Interfaces.CommonServices;
using Licensing.Enums;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Administration.Licenses;

public class UploadActivationContract : IValidatableObject, IFileContract
{
    public IFormFile? File { get; set; }
    public Guid? DocumentArchiveFileId { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        // One error, keyed by the NoActivationFile translation, is yielded only when both sources
        // are missing. Supplying both passes.
        if (File == null && !DocumentArchiveFileId.HasValue)
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = EnumHelper.GetTranslationKey(ActivationVerificationResultEnum.NoActivationFile)
            };
            yield return new ValidationResult(translation.ToString());
        }
    }
}
