/*
 * Supplies a delegate that consumes a ConsumableMessage together with a string and returns a task.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Rabbit;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationClientConsumingFunctionProvider
{
    Func<ConsumableMessage, string, Task> GetConsumingFunction();
}
