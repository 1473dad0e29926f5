/*
 * Describes a CXDF import request whose file comes either as an upload or as the id of a document
 * archive file, plus a flag for overwriting existing items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Administration.CxdfImport
{
    public class ImportCxdfFileContract : IValidatableObject
    {
        public IFormFile UploadedAttachment { get; set; }
        public Guid? DocumentArchiveFileId { get; set; }
        public bool OverwriteExistingItems { get; set; }

        #region Methods

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Yields one translated error only when both sources are missing; supplying either
            // one, or both, passes validation.
            if (UploadedAttachment == null && DocumentArchiveFileId == null)
            {
                var translation = new global::Common.ValidationErrorTranslation { TranslationKey = "CmdxImport_NoFileToImportError" };
                yield return new ValidationResult(translation.ToString());
            }
        }

        #endregion
    }
}
