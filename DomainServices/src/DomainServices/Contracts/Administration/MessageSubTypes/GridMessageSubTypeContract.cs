/*
 * Grid payload pairing the sub type rows with the message types available for them.
 */
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Administration.MessageSubTypes
{
    public class GridMessageSubTypeContract
    {
        public List<GetMessageSubTypeContract> MessageSubTypes { get; set; }

        public List<MessageTypeContract> MessageTypes { get; set; }
    }
}
