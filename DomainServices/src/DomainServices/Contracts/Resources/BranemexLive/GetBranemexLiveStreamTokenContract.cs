/*
 * Bundles a URL with a token and a refresh token for a stream.
 */
namespace DomainServices.Contracts.Resources.BranemexLive
{
    public class GetBranemexLiveStreamTokenContract
    {
        public string Url { get; set; }
        public string Token { get; set; }
        public string RefreshToken { get; set; }       
    }
}
