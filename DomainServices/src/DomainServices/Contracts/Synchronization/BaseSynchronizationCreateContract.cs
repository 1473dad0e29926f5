/*
 * Pairs a payload of any reference type with its creation timestamp. Both are fixed at
 * construction because the properties have no setters.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class BaseSynchronizationCreateContract<TModel>
        where TModel : class
    {
        public TModel Contract { get; }
        public DateTime DateCreated { get; }

        public BaseSynchronizationCreateContract(TModel contract, DateTime dateCreated)
        {
            this.Contract = contract;
            this.DateCreated = dateCreated;
        }
    }
}
