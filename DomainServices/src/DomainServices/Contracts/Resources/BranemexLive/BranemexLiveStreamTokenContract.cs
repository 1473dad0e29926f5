/*
 * Holds a stream token and its refresh token, plus the refresh token's expiry time as a long.
 */
namespace DomainServices.Contracts.Resources.BranemexLive
{
    public class BranemexLiveStreamTokenContract
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public long RefreshTokenExpiryTime { get; set; }     
    }
}
