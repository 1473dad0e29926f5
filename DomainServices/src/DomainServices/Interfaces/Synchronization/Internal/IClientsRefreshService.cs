/*
 * One parameterless, task-returning method that applies synchronization client update changes.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization.Internal
{
    public interface IClientsRefreshService
    {
        Task ApplySynchronizationClientUpdateChanges();
    }
}
