/*
 * Flags for an unauthorized response: force logout, Active Directory authentication.
 */
namespace Common.Security
{
    public class UnauthorizedResponseBody
    {
        public bool ForceLogout { get; set; }
        public bool IsActiveDirectoryAuth { get; set; }
    }
}
