/*
 * A typed async handler that maps a job item to its result.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Interfaces.HostedServices;

public interface IJobItemHandler<T, R> where T : BaseJobItemDto where R : BaseJobItemResultDto
{
    public  Task<R> Handle(T jobItem);
}
