/*
 * Adds landmark-object document fields to the file-upload contract; of these, only the document
 * type is marked with TranslatedRequired.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.DocumentArchive.Files;
using System;

namespace DomainServices.Contracts.ObjectManagement.Documents
{
    public class LandmarkObjectDocumentAddContract : UploadFileContract
    {
        public bool HasMapAccess { get; set; }

        [TranslatedRequired]
        public Guid LandmarkObjectDocumentTypeId { get; set; }

        public string Name { get; set; }

        public Guid LandmarkObjectId { get; set; }
    }
}
