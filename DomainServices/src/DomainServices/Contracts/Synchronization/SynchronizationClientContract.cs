/*
 * Holds the settings a client uses to reach a master: the master URL, site, username and password,
 * plus the client's own name. All of them are set through the constructor and can be reassigned
 * later.
 */
namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientContract
    {
        public string MasterUrl { get; set; }
        public string ClientName { get; set; }
        public string MasterSite { get; set; }
        public string MasterUsername { get; set; }
        public string MasterPassword { get; set; }

        /// <summary>
        /// Every parameter is a string, so swapping two arguments still compiles. The order is url,
        /// client name, site, username, password.
        /// </summary>
        public SynchronizationClientContract(
            string masterUrl,
            string clientName,
            string masterSite,
            string masterUsername,
            string masterPassword
        )
        {
            MasterUrl = masterUrl;
            ClientName = clientName;
            MasterSite = masterSite;
            MasterUsername = masterUsername;
            MasterPassword = masterPassword;
        }
    }
}
