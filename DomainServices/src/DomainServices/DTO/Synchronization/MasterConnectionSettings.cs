/*
 * Plain settings for reaching a master: credentials, URL, site and client name.
 */
namespace DomainServices.Dto.Synchronization
{
    public class MasterConnectionSettings
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Url { get; set; }
        public string Site { get; set; }
        public string ClientName { get; set; }
	}
}
