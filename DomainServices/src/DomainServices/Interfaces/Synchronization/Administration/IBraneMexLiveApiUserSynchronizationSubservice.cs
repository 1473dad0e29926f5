/*
 * Declares a single publish operation that takes a user contract from the referenced REST API
 * library, an id and a date, covering create and update with one method.
 */
using System;
using System.Threading.Tasks;
using MiviZo.RestApi;

namespace DomainServices.Interfaces.Synchronization.Administration
{
    public interface IBraneMexLiveApiUserSynchronizationSubservice
    {
        Task PublishCreateOrUpdateEvent(
            BranemexLiveApiUserContract contract,
            Guid id,
            DateTime date
        );
    }
}
