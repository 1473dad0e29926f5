using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface IMessageTypeSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<MessageType, MessageTypeInputFormContract, MessageTypeInputFormContract, ListIdsContract>
{
}
