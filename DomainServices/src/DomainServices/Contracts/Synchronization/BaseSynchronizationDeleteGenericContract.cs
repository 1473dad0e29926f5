/*
 * Pairs a reference-type payload with a deletion timestamp. The payload is fixed at construction,
 * but the timestamp can be reassigned later.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class BaseSynchronizationDeleteGenericContract<TModel>
        where TModel : class
    {
        public TModel Contract { get; }
        public DateTime DateDeleted { get; set; }

        public BaseSynchronizationDeleteGenericContract(TModel contract, DateTime dateDeleted)
        {
            this.Contract = contract;
            this.DateDeleted = dateDeleted;
        }
    }
}
