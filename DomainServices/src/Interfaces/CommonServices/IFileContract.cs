/*
 * Holds an uploaded form file and an optional document-archive file id.
 */
namespace Interfaces.CommonServices
{
    using Microsoft.AspNetCore.Http;
    using System;

    public interface IFileContract
    {
        IFormFile File { get; set; }
        Guid? DocumentArchiveFileId { get; set; }
    }
}
