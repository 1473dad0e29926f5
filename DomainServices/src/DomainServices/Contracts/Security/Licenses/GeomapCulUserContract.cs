/*
 * Links a user to a map and a mission, with a display name beside each identifier, for geomap
 * licence checks.
 */
namespace DomainServices.Contracts.Security.Licenses;

public class GeomapCulUserContract
{
    public Guid UserId { get; set; }

    public string UserName { get; set; }

    public Guid MapId { get; set; }

    public string MapName { get; set; }

    public Guid MissionId { get; set; }

    public string MissionDisplayName { get; set; }
}
