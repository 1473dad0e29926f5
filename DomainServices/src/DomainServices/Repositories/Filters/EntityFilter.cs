/*
 * Base for query filters that each narrow an IQueryable of entities by one part of a search
 * contract. Callers first ask IsAppliable, which rejects a null contract, stores it in
 * searchContract and asks the subclass whether the contract holds criteria for it. Apply then
 * checks both arguments for null and hands them to ApplyInternal.
 */
using System;
using System.Linq;

namespace DomainServices.Repositories.Filters
{
    public abstract class EntityFilter<TContract, TEntity>
    {
        #region Protected Fields

        /// <summary>
        /// Holds the contract last passed to IsAppliable. Subclasses that read this field need
        /// IsAppliable to have been called first on the same instance with the same contract.
        /// </summary>
        protected TContract searchContract;

        #endregion

        #region Protected Methods

        protected abstract bool CanBeAppliedInternal(TContract searchContract);
        protected abstract IQueryable<TEntity> ApplyInternal(IQueryable<TEntity> entitySet, TContract searchContract);

        #endregion

        #region Public Methods

        public bool IsAppliable(TContract searchContract)
        {
            if (searchContract == null)
            {
                throw new ArgumentException("searchContract parameter is required");
            }

            this.searchContract = searchContract;
            return CanBeAppliedInternal(searchContract);
        }

        public IQueryable<TEntity> Apply(IQueryable<TEntity> entitySet, TContract searchContract)
        {
            if (entitySet == null)
            {
                throw new ArgumentException("entitySet parameter is required");
            }

            if (searchContract == null)
            {
                throw new ArgumentException("searchContract parameter is required");
            }

            return ApplyInternal(entitySet, searchContract);
        }

        #endregion
    }
}
