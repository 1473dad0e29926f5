/*
 * Base holding the publish-immediately flag, which is fixed at construction because its setter is
 * private.
 */
namespace DomainServices.Contracts.Synchronization.Common
{
    public abstract class SynchronizationParams
    {
        public bool PublishImmediately { get; private set; }

        public SynchronizationParams(bool publishImmediately)
        {
            PublishImmediately = publishImmediately;
        }
    }
}
