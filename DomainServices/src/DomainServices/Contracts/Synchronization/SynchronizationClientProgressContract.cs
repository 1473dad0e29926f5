/*
 * Reports a Rabbit connection flag and two nullable event counts, one for the offline queue and
 * one for the personal queue.
 */
namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationClientProgressContract
    {
        public bool IsRabbitConnectionAvailable { get; set; }
        public int? NumberOfEventsInOfflineQueue { get; set; }
        public int? NumberOfEventsInPersonalQueue { get; set; }
    }
}
