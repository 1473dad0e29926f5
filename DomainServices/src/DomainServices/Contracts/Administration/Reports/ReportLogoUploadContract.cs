/*
 * Carries one uploaded IFormFile, marked required through TranslatedRequired.
 */
using Common.Attributes.Validation;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Administration.Reports;

public class ReportLogoUploadContract
{
    [TranslatedRequired]
    public IFormFile File { get; set; }
}
