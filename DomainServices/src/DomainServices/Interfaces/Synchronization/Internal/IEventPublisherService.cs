/*
 * Publisher contract with a single parameterless Run that returns a task.
 */
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface IEventPublisherService
{
    Task Run();
}
