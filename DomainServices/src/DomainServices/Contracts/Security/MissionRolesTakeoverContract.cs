/*
 * Reports which roles a user took over, with a plain message and an array of role configurations.
 */
using Common;

namespace DomainServices.Contracts.Security;

public class MissionRolesTakeoverContract
{
    public IEnumerable<Guid> TakenRoles { get; set; }

    public Guid UserId { get; set; }

    public PlainClientMessage Info { get; set; }

    public RoleConfigurationContract[] Roles { get; set; }
}
