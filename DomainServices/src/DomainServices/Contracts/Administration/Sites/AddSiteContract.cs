/*
 * Carries input for creating a site: an optional template site id, plus code, name and active and
 * template flags marked TranslatedRequired.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Administration.Sites;

public class AddSiteContract
{
    public Guid? TemplateSiteId { get; set; }

    [TranslatedRequired]
    public string? Code { get; set; }

    [TranslatedRequired]
    public string? Name { get; set; }

    /// <summary>
    /// The flags are bool? so a value that was never sent stays null instead of silently becoming
    /// false.
    /// </summary>
    [TranslatedRequired]
    public bool? IsActive { get; set; }

    [TranslatedRequired]
    public bool? IsTemplate { get; set; }
}
