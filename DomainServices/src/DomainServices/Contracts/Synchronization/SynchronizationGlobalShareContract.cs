/*
 * Wraps a queue name string that stays settable after construction.
 */
namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationGlobalShareContract
    {
        public string QueueName { get; set; }

        public SynchronizationGlobalShareContract(string queueName)
        {
            QueueName = queueName;
        }
    }
}
