/*
 * A job items container for message existence requests, with a TryAdd keyed by mission id that
 * returns a bool.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Messages.RequestHandling;

public interface IMessageExistenceRequestContainer : IJobItemsContainer<MessageExistenceRequestDto>
{
    bool TryAdd(Guid missionId, MessageExistenceRequestDto request);
}
