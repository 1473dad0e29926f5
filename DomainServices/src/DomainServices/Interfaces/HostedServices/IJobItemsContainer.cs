/*
 * Per-site listing of job items, and removal by key and item id that reports success as a bool.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Interfaces.HostedServices;

public interface IJobItemsContainer<T> where T : BaseJobItemDto
{
    bool TryRemove(Guid key, Guid jobItemId);
    IEnumerable<T> GetAll(Guid siteId);
}
