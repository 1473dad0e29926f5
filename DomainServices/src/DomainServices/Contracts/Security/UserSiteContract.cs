/*
 * Carries login credentials (login, password and site name) plus the synchronization client name.
 */
namespace DomainServices.Contracts.Security
{
    public class UserSiteContract
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string Site { get; set; }
        public string SynchronizationClientName { get; set; }
    }
}
