/*
 * Adds extension, archive file id and creation date to the edit fields; DateCreated can only be
 * set within this assembly.
 */
using System;

namespace DomainServices.Contracts.ObjectManagement.Documents
{
    public class LandmarkObjectDocumentContract : LandmarkObjectDocumentEditContract
    {
        public string Extension { get; set; }

        public Guid DocumentArchiveFileId { get; set; }

        public DateTime DateCreated { get; internal set; }
    }
}
