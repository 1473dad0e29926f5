/*
 * Read model for one archived file. It is either filled from a FileMetadataDto or left at defaults
 * by the empty constructor. The DTO constructor copies fields one to one, with two exceptions.
 * FileTypeLabel takes the DTO's Extension, and NameWithExtension is built by
 * FilenameHelper.AddExtension from the DTO's Name and Extension.
 */
using Common;
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class GetFileMetadataResultContract
    {
        public GetFileMetadataResultContract()
        { }

        public GetFileMetadataResultContract(FileMetadataDto dto)
        {
            // A null DTO throws ArgumentNullException before any property is set, so no
            // half-filled contract is returned.
            if (dto is null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            CreatedByUserId = dto.CreatedByUserId;
            CreatedByUserName = dto.CreatedByUserName;
            DateCreated = dto.DateCreated;
            DateModified = dto.DateModified;
            FileId = dto.Id;
            Completed = dto.Completed;
            GeneratingEventsCompleted = dto.GeneratingEventsCompleted;
            FileTypeLabel = dto.Extension;
            IsFavourite = dto.IsFavourite;
            Name = dto.Name;
            // Name keeps the bare DTO name while this field joins it with the extension, so both
            // come from the same two DTO values.
            NameWithExtension = FilenameHelper.AddExtension(dto.Name, dto.Extension);
            DirectoryPath = dto.DirectoryPath;
            SizeBytes = dto.SizeBytes;
            MimeType = dto.MimeType;
        }

        public Guid FileId { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        // Without extension.
        public string Name { get; set; }

        // With extension.
        public string NameWithExtension { get; set; }

        // Can be empty/null if file is located at the root folder.
        public string? DirectoryPath { get; set; }

        public bool IsFavourite { get; set; }

        public Guid CreatedByUserId { get; set; }

        public string CreatedByUserName { get; set; }

        // Currently represents file's extension.
        public string FileTypeLabel { get; set; }

        public long SizeBytes { get; set; }

        public int Completed { get; set; }

        public string MimeType { get; set; }

        public bool GeneratingEventsCompleted { get; set; }
    }
}
