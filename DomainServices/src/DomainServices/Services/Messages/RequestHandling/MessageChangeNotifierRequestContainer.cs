/*
 * Stores queued message-change notification requests using the base container's behaviour
 * unchanged, exposed through the interface the matching processor depends on.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Services.HostedService;

namespace DomainServices.Services.Messages.RequestHandling;

public class MessageChangeNotifierRequestContainer : BaseJobItemsContainer<MessageChangeNotifierRequestDto>, IMessageChangeNotifierRequestContainer
{

}
