/*
 * Extends the message contract with the full message type object, in addition to the type id and
 * name it already has.
 */
namespace MiviZo.RestApi.Contracts.Message
{
    public class MessageLogicRestApiContract : MessageRestApiContract
    {
        public MessageTypeRestApiContract MessageTypeRestApiContract { get; set; }
    }
}
