/*
 * A single parameterless progress update that returns a task.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationClientNotifierSubservice
{
    Task UpdateSynchronizationProgress();
}
