/*
 * Upload request holding the form file, an optional target directory, optional synchronization
 * data and an optional MissionId.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Synchronization;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class UploadFileContract
    {
        // null means that it is in the root folder.
        public string? ParentDirectoryPath { get; set; }

        /// <summary>
        /// Only File is marked required; every other property may be null.
        /// </summary>
        [TranslatedRequired]
        public IFormFile File { get; set; }

        public FormFileSynchronizationContract? FormFileSynchronizationContract { get; set; }

        public Guid? MissionId { get; set; }
    }
}
