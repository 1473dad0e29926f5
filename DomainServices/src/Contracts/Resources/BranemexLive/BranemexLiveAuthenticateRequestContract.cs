/*
 * Username and password body for the service's authentication request.
 */
namespace Contracts.Resources.BranemexLive
{
    public class BranemexLiveAuthenticateRequestContract
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
