/*
 * A job items container for change notifier requests, with a TryAdd keyed by a plain Guid that
 * returns a bool.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Interfaces.Messages.RequestHandling;

internal interface IMessageChangeNotifierRequestContainer : IJobItemsContainer<MessageChangeNotifierRequestDto>
{
    bool TryAdd(Guid key, MessageChangeNotifierRequestDto request);
}
