/*
 * Holds the editable fields of a landmark object document; unlike in the add contract, the
 * document type id is nullable here.
 */
using System;

namespace DomainServices.Contracts.ObjectManagement.Documents
{
    public class LandmarkObjectDocumentEditContract
    {
        public Guid Id { get; set; }

        public bool HasMapAccess { get; set; }

        public Guid? LandmarkObjectDocumentTypeId { get; set; }

        public string Name { get; set; }

        public bool IsNameChanged { get; set; }
    }
}
