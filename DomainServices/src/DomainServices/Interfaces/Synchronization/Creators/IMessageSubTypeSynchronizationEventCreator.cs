using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageSubTypes;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IMessageSubTypeSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<MessageSubType, MessageSubTypeFormInputContract>
{
}
