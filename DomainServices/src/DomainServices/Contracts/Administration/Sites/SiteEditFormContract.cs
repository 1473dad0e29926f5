/*
 * Holds a site's editable fields together with the template sites that can be chosen. It is either
 * filled from a Site entity or starts empty.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Sites;

public class SiteEditFormContract
{
    public Guid Id { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public bool IsActive { get; set; }
    public bool IsTemplate { get; set; }
    public IEnumerable<GetSiteContract> TemplateSites { get; set; }

    public SiteEditFormContract()
    {
        TemplateSites = Enumerable.Empty<GetSiteContract>();
    }

    /// <summary>
    /// templateSites is stored exactly as passed, so a null argument leaves TemplateSites null. The
    /// parameterless constructor uses an empty sequence instead.
    /// </summary>
    public SiteEditFormContract(Site entity, IEnumerable<GetSiteContract> templateSites)
    {
        // Checks only the entity for null. templateSites has no such check.
        ArgumentNullException.ThrowIfNull(entity);

        Id = entity.Id;
        Code = entity.Code;
        Name = entity.Name;
        IsActive = entity.IsActive;
        IsTemplate = entity.IsTemplate;
        TemplateSites = templateSites;
    }
}
