/*
 * A single parameterless operation that generates global data and returns a task.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationMasterGlobalSubservice
{
    Task GenerateGlobalData();
}
