/*
 * Queues message existence requests and changes only how they are read back: items for a site come
 * out ordered by creation time.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Services.HostedService;

namespace DomainServices.Services.Messages.RequestHandling;

public class MessageExistenceRequestContainer : BaseJobItemsContainer<MessageExistenceRequestDto>, IMessageExistenceRequestContainer
{
    /// <summary>
    /// OrderBy sorts by CreateDate ascending, so the oldest request comes first. ToList
    /// materializes the ordered sequence before it is returned.
    /// </summary>
    public override IEnumerable<MessageExistenceRequestDto> GetAll(Guid siteId)
    {
        return base.GetAll(siteId).OrderBy(x => x.CreateDate).ToList();
    }
}
