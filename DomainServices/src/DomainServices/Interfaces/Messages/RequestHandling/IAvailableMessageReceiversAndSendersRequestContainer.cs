/*
 * Extends the job items container for receiver-and-sender requests with a TryAdd keyed by mission
 * id that returns a bool.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Messages.RequestHandling;

public interface IAvailableMessageReceiversAndSendersRequestContainer : IJobItemsContainer<AvailableMessageReceiversAndSendersRequestDto>
{
    bool TryAdd(Guid missionId, AvailableMessageReceiversAndSendersRequestDto request);
}
