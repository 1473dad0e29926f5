/*
 * Pairs a client name with a ClientDataBaseState value; both are settable.
 */
namespace DomainServices.Contracts.Synchronization
{
    public class ResetClientDataBaseContract
    {
        public string ClientName { get; set; }
        public Enums.ClientDataBaseState State { get; set; }
    }
}
