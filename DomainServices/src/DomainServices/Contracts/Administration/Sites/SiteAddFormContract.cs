/*
 * Holds the template sites offered on the add site form.
 */
namespace DomainServices.Contracts.Administration.Sites;

public class SiteAddFormContract
{
    public IEnumerable<GetSiteContract> TemplateSites { get; set; }

    public SiteAddFormContract()
    {
        // Starts as an empty sequence rather than null, so callers can enumerate it without a null
        // check.
        TemplateSites = Enumerable.Empty<GetSiteContract>();
    }
}
