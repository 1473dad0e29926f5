/*
 * Holds a single flag saying whether the credentials can be authenticated.
 */
namespace MiviZo.AgentsApi.Contracts
{
    public class CanBeAuthenticatedResultContract
    {
        public bool CanBeAuthenticated { get; set; }
    }
}
