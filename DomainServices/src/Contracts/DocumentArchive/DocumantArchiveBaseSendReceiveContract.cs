/*
 * Holds one byte chunk of an archive entry with its position (Order of TotalChunks), size and MIME
 * type, plus placement fields such as Parent, main department, file category and file metadata.
 */
using DocumentArchive.Abstractions.Dtos;
using System;

namespace Contracts.DocumentArchive
{
    public class DocumantArchiveBaseSendReceiveContract
    {
        /// <summary>
        /// Declared nullable, so an instance can carry the entry fields without any bytes.
        /// </summary>
        public byte[]? Chunk { get; set; }
        public Guid Id { get; set; }
        public int TotalChunks { get; set; }
        public int Order { get; set; }
        public int Size { get; set; }
        public string MimeType { get; set; }
        public bool UseOnMap { get; set; }
        public Guid? MainDepartmentId { get; set; }
        public string Name { get; set; }
        public Guid? Parent { get; set; }
        public Guid? FileCategory { get; set; }
        public bool IsDirectory { get; set; }
        public FileMetadataDto FileMetadata { get; set; }
    }
}
