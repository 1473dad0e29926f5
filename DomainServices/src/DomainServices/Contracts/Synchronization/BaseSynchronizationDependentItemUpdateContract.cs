/*
 * Identifies a dependent item by Guid with its modification time. Both are fixed at construction
 * because the properties have no setters.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class BaseSynchronizationDependentItemUpdateContract
    {
        public Guid Id { get; }
        public DateTime DateModified { get; }

        public BaseSynchronizationDependentItemUpdateContract(Guid id, DateTime dateModified)
        {
            this.Id = id;
            this.DateModified = dateModified;
        }
    }
}
