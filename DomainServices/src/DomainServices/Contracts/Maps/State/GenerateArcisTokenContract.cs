/*
 * Carries a user name and password for token generation.
 */
namespace DomainServices.Contracts.Maps.State
{
    public class GenerateArcisTokenContract
    {
        public string Username { get; set; }

        public string Password { get; set; }
    }
}
