/*
 * Result wrapper with a response, an error text and a success flag; nothing ties the three
 * together.
 */
namespace DomainServices.Contracts.InternalCommunication
{
    public class InternalCommunicationResponseContract<TResponse>
        where TResponse : class
    {
        public TResponse? Response { get; set; }

        public string? Error { get; set; }

        public bool IsSuccess { get; set; }
    }
}
