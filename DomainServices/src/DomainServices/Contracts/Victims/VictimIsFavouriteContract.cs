/*
 * Carries a favourite flag value for one victim in a mission, with an optional role id.
 */
namespace DomainServices.Contracts.Victims;

public class VictimIsFavouriteContract
{
    public Guid? RoleId { get; set; }
    public Guid VictimId { get; set; }
    public Guid MissionId { get; set; }
    public bool Value { get; set; }
}
