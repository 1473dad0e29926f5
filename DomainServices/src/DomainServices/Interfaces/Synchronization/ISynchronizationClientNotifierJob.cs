/*
 * Internal job contract with one parameterless Run that returns a task.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization;

internal interface ISynchronizationClientNotifierJob
{
    Task Run();
}
