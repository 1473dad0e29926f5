/*
 * Carries input for editing a site. The id, code, name and both flags are all marked
 * TranslatedRequired and are nullable, so missing values stay null.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Administration.Sites;

public class EditSiteContract
{
    [TranslatedRequired]
    public Guid? Id { get; set; }

    [TranslatedRequired]
    public string? Code { get; set; }

    [TranslatedRequired]
    public string? Name { get; set; }

    [TranslatedRequired]
    public bool? IsActive { get; set; }

    [TranslatedRequired]
    public bool? IsTemplate { get; set; }
}
