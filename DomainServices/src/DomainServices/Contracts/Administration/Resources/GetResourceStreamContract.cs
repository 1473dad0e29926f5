/*
 * Returns a resource's stream login, decrypted password and URL entries; only its own assembly can
 * set the password.
 */
namespace DomainServices.Contracts.Administration.Resources
{
    public class GetResourceStreamContract
    {
        public string Login { get; set; }
        public string Password { get; internal set; }
        public List<ResourceStreamUrlAddEditContract> Urls { get; set; }
    }
}
