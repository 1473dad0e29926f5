/*
 * Pairs a client name with a message string. Both are read-only and can only be set through the
 * constructor.
 */
namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationResendEventContract
    {

        public string ClientName { get; }

        public string Message { get; }

        public SynchronizationResendEventContract(string clientName, string message)
        {
            ClientName = clientName;
            Message = message;
        }
    }
}
