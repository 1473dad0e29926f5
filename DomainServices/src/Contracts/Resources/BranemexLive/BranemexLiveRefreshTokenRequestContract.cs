/*
 * Current token plus refresh token sent to obtain a new token.
 */
namespace Contracts.Resources.BranemexLive;

public class BranemexLiveRefreshTokenRequestContract
{
    public string Token { get; set; }

    public string RefreshToken { get; set; }
}
