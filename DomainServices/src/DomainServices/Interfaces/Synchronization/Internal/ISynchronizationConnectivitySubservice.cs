/*
 * Checks connectivity, reads a nullable last broker connection date, tries to update that date and
 * deletes the broker connection.
 */
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization.Internal
{
    public interface ISynchronizationConnectivitySubservice
    {
        Task CheckForConnectivity();

        Task<DateTime?> GetLastBrokerConnectionDate();

        Task TryUpdateLastBrokerConnectionDate();

        Task DeleteRabbitConnection();
    }
}
