/*
 * Wraps a queue name that cannot be reassigned, unlike the one in the global share contract.
 */
namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationMissionShareContract
    {
        public string QueueName { get; }

        public SynchronizationMissionShareContract(string queueName)
        {
            QueueName = queueName;
        }
    }
}
