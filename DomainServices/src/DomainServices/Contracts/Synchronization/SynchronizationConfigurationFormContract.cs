/*
 * Holds form state for choosing a synchronization role: a flag for whether synchronization is
 * possible, the optional selected role, and the role options as EnumContract items.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System.Collections.Generic;

namespace DomainServices.Contracts.Synchronization
{
    public class SynchronizationConfigurationFormContract
    {
        public bool IsSynchronizationPossible { get; set; }
        public SynchronizationRoleEnum? SynchronizationRoleEnum { get; set; }
        public IEnumerable<EnumContract<SynchronizationRoleEnum>> ConfigurationTypes { get; set; }
    }
}
