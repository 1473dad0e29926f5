/*
 * Holds a login and a password together as plain string properties.
 */
namespace MiviZo.AgentsApi.Contracts
{
    public class CanBeAuthenticatedContract
    {
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
