/*
 * Wraps a single SynchronizationRoleEnum value, fixed at construction because Role has no setter.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationRoleContract
    {
        public SynchronizationRoleEnum Role { get; }

        public SynchronizationRoleContract(SynchronizationRoleEnum synchronizationRole)
        {
            Role = synchronizationRole;
        }
    }
}
