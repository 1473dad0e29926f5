/*
 * Pairs a reference-type payload with its modification timestamp. Both are read-only once the
 * constructor has assigned them.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class BaseSynchronizationUpdateContract<TModel>
        where TModel : class
    {
        public TModel Contract { get; }
        public DateTime DateModified { get; }

        public BaseSynchronizationUpdateContract(TModel contract, DateTime dateModified)
        {
            this.Contract = contract;
            this.DateModified = dateModified;
        }
    }
}
