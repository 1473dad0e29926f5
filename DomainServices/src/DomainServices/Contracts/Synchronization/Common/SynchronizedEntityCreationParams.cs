/*
 * Immutable id and creation date for a synchronized entity; IAddableEntityService.Add accepts it
 * as an optional argument.
 */
using System;

namespace DomainServices.Contracts.Synchronization.Common
{
    public class SynchronizedEntityCreationParams
    {
        public Guid Id { get; private set; }

        public DateTime DateCreated { get; private set; }

        public SynchronizedEntityCreationParams(Guid id, DateTime dateCreated)
        { 
            Id = id;
            DateCreated = dateCreated;
        }
    }
}
