/*
 * Extends the synchronization form-file contract with a settable file Guid.
 */
using System;

namespace DomainServices.Contracts.Synchronization
{
    public class FormFileWithIdSynchronizationContract : FormFileSynchronizationContract
    {
        public Guid FileId { get; set; }
    }
}
