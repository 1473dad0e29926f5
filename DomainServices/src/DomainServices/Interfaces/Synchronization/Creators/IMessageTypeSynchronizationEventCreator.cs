using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageTypes;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IMessageTypeSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<MessageType, MessageTypeInputFormContract>
{
}
