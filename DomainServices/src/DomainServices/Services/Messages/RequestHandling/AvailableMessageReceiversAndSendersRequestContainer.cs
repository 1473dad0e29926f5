/*
 * Holds the queued receivers-and-senders requests. Its per-site listing returns the base items
 * sorted oldest first by CreateDate, copied into a list so the order is fixed when returned.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Services.HostedService;

namespace DomainServices.Services.Messages.RequestHandling
{
    public class AvailableMessageReceiversAndSendersRequestContainer : BaseJobItemsContainer<AvailableMessageReceiversAndSendersRequestDto>, IAvailableMessageReceiversAndSendersRequestContainer
    {
        public override IEnumerable<AvailableMessageReceiversAndSendersRequestDto> GetAll(Guid siteId) => base.GetAll(siteId).OrderBy(x => x.CreateDate).ToList();
    }
}
