/*
 * Mission and role id lists sent to update an active user.
 */
namespace MiviZo.RestApi.Contracts.User
{
    public class UpdateActiveUserRestApiContract
    {
        public List<Guid> MissionIds { get; set; }
        public List<Guid> RoleIds { get; set; } // Roles
    }
}
