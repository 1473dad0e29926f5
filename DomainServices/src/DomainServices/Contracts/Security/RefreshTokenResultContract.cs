/*
 * Result of a token refresh: success flag, token pair and expiry time.
 */
namespace DomainServices.Contracts.Security
{
    public class RefreshTokenResultContract
    {
        public bool Success { get; set; }

        public string Token { get; set; }

        public string RefreshToken { get; set; }

        public DateTime Expires { get; set; }
    }
}
