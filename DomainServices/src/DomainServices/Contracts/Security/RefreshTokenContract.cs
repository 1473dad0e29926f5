/*
 * Request to renew a session; both the token and the refresh token are required, plus a flag for
 * mobile sessions.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Security
{
    public class RefreshTokenContract
    {
        [TranslatedRequired]
        public string Token { get; set; }

        [TranslatedRequired]
        public string RefreshToken { get; set; }

        public bool IsMobileSession { get; set; }
    }
}
