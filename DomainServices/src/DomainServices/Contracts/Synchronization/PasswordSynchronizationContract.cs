/*
 * Holds a password value and its salt as two settable strings.
 */
namespace DomainServices.Contracts.Synchronization
{
    public class PasswordSynchronizationContract
    {
        public string Password { get; set; }
        public string Salt { get; set; }
    }
}
