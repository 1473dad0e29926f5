/*
 * Turns a file contract into a readable stream or a parsed XML document. GetMemoryStream picks the
 * source: a file downloaded from the document archive when DocumentArchiveFileId is set, otherwise
 * the uploaded IFormFile. GetXmlDocument parses that stream and disposes it afterwards.
 */
using DomainServices.Interfaces.DocumentArchive;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.Http;
using System.Xml;

namespace Services.CommonServices
{
    public class FileContractService : IFileContractService
    {
        private readonly IDocumentArchiveFileService documentArchiveFileService;


        public FileContractService(IDocumentArchiveFileService documentArchiveFileService)
        {
            this.documentArchiveFileService = documentArchiveFileService;
        }


        public async Task<XmlDocument> GetXmlDocument(IFileContract contract)
        {
            // The stream is disposed when this method returns, whether parsing succeeded or not.
            using var memoryStream = await GetMemoryStream(contract);

            try
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.Load(memoryStream);
                return xmlDocument;
            }
            catch (XmlException)
            {
                // Malformed XML yields null rather than an exception, so callers must check the
                // result.
                return null;
            }
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public async Task<MemoryStream> GetMemoryStream(IFileContract contract)
        {
            if (contract.DocumentArchiveFileId.HasValue)
            {
                return GetMemoryStream((await documentArchiveFileService.DownloadFile(new()
                {
                    FileId = contract.DocumentArchiveFileId
                })).Content);
            }

            return await GetMemoryStream(contract.File);
        }

        private async Task<MemoryStream> GetMemoryStream(IFormFile formFile)
        {
            var memoryStream = new MemoryStream();

            await formFile.CopyToAsync(memoryStream);

            // CopyToAsync leaves the position at the end; without rewinding, XmlDocument.Load or
            // any other reader would see an empty stream.
            memoryStream.Position = 0;

            return memoryStream;
        }

        private MemoryStream GetMemoryStream(byte[] fileContent)
        {
            return new MemoryStream(fileContent);
        }
    }
}
