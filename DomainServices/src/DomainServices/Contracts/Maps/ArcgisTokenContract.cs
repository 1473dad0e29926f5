/*
 * Carries the result of obtaining a token. Success is fixed at construction, while the token, its
 * expiry, the connection details and the target type are set afterwards. The two-argument
 * constructor chains to the one-argument constructor and then stores the message as ErrorMessage.
 */
using Common.Enums;

namespace DomainServices.Contracts.Maps
{
    public class ArcgisTokenContract
    {
        public ArcgisTokenContract(bool success)
        {
            this.Success = success;
        }

        public ArcgisTokenContract(bool success, string message):this(success)
        {
            this.ErrorMessage = message;
        }

        public bool Success { get; }

        public string ErrorMessage { get; set; }
        
        public string Token { get; set; }
        
        /// <summary>
        /// Expiration in Unix epoch time in milliseconds
        /// </summary>
        public long? Expires { get; set; }

        public bool? Ssl { get; set; }

        public bool? ShouldAddToTrustedServers { get; set; }
        
        public string UserName { get; set; }

        public string AppId { get; set; }

        public string ServerUrl { get; set; }
        
        /// <summary>
        /// Stays None unless a caller assigns a concrete connection target.
        /// </summary>
        public ArcGISConnectionTargetEnum ConnectionTargetType { get; set; } = ArcGISConnectionTargetEnum.None;
    }
}
