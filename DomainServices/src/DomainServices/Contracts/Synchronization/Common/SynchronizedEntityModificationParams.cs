/*
 * Immutable modification date that IEditableEntityService.Edit accepts as an optional argument.
 */
using System;

namespace DomainServices.Contracts.Synchronization.Common
{
    public class SynchronizedEntityModificationParams
    {
        public DateTime DateModified { get; private set; }

        public SynchronizedEntityModificationParams(DateTime dateModified)
        {
            DateModified = dateModified;
        }
    }
}
