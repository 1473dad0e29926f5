/*
 * Identifies a dependent item by Guid, together with its creation time and an optional deletion
 * time. All three stay settable after construction.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class BaseSynchronizationDependentItemCreateContract
    {
        public Guid Id { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// deleteDate defaults to null, so callers that omit it get an item with no deletion date.
        /// </summary>
        public BaseSynchronizationDependentItemCreateContract(Guid id, DateTime dateCreated, DateTime? deleteDate = null)
        {
            this.Id = id;
            this.DateCreated = dateCreated;
            this.DeleteDate = deleteDate;
        }
    }
}
