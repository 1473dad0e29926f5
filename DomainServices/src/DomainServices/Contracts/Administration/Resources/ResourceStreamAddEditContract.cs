/*
 * Incoming stream settings for a resource: login, password and URL entries, all publicly settable.
 */
namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourceStreamAddEditContract
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public List<ResourceStreamUrlAddEditContract> Urls { get; set; }
    }
}
