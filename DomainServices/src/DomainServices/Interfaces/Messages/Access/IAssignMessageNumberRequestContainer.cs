/*
 * Contract for a job-item container of AssignMessageNumberRequestDto items, whose TryAdd reports
 * as a bool whether one item was taken.
 */
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Interfaces.HostedServices;
using System.Net.Http;
using System.Security.AccessControl;

namespace DomainServices.Interfaces.Messages.Access
{
    public interface IAssignMessageNumberRequestContainer : IJobItemsContainer<AssignMessageNumberRequestDto>
    {
        bool TryAdd(AssignMessageNumberRequestDto request);
    }
}
