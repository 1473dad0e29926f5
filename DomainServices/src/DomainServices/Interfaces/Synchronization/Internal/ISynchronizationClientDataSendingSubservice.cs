/*
 * One parameterless emit operation that returns a boolean outcome.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization.Internal
{
    public interface ISynchronizationClientDataSendingSubservice
    {
        Task<bool> EmitOfflineData();
    }
}
