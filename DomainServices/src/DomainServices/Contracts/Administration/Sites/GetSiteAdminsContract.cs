/*
 * Describes one site administrator by id, name and initials.
 */
namespace DomainServices.Contracts.Administration.Sites;

public class GetSiteAdminsContract
{
    public Guid Id { get; set; }
    public string? Name { get; set; }

    public string? Initials { get; set; }
}
