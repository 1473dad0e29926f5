/*
 * Holds the result of a token refresh as a success flag, a token and a refresh token.
 */
namespace MiviZo.RestApi.Contracts.Authentication
{
    public class RefreshAuthenticationTokenResultRestApiContract
    {
        public bool Success { get; set; }

        public string Token { get; set; }

        public string RefreshToken { get; set; }
    }
}
