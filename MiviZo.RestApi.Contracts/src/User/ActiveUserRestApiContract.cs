/*
 * Describes an active user session: the user's roles, department station and missions, whether the
 * session is mobile, and the connected server name.
 */
namespace MiviZo.RestApi.Contracts.User;

public class ActiveUserRestApiContract
{
    public Guid UserId { get; set; }
    public List<Guid> RoleIds { get; set; }
    public Guid? DepartmentStationId { get; set; }
    public List<Guid> MissionIds { get; set; }
    public bool IsMobileSession { get; set; }

    public string ConnectedServerName { get; set; }
}
