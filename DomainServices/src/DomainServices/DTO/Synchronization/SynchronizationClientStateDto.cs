/*
 * Pairs a client's synchronization queue name with its state. The single constructor requires
 * both, and the public setters allow later changes.
 */
using Common.Enums;

namespace DomainServices.Dto.Synchronization
{
    public class SynchronizationClientStateDto
    {
        public string SynchronizationQueueName { get; set; }
        public SynchronizationClientStateEnum State { get; set; }

        public SynchronizationClientStateDto(string synchronizationQueueName, SynchronizationClientStateEnum state)
        {
            SynchronizationQueueName = synchronizationQueueName;
            State = state;
        }
    }
}
