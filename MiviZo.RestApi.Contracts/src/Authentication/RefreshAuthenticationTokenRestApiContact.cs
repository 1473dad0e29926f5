namespace MiviZo.RestApi.Contracts.Authentication
{
    /// <summary>
    /// Token refresh request: the expired token together with its refresh token.
    /// </summary>
    public class RefreshAuthenticationTokenRestApiContact
    {
        public string Token { get; set; }

        public string RefreshToken { get; set; }
    }
}
