/*
 * Loads a data import file into a CxdfDto, either by downloading it from the document archive or
 * by copying an uploaded form file into memory. The raw bytes are decrypted, gunzipped and then
 * deserialized as JSON, with a legacy binary format tried when JSON yields nothing usable. A null
 * result is rejected as an older-version file. When OnlyMission is set, non-mission content is
 * also rejected. The current user's id is stamped on the result last.
 */
using Common;
using Common.Encryption;
using Common.Enums;
using Common.Exceptions;
using Common.Extensions;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Dto;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Http;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.CxdfImport
{
    public class CxdfImportFileLoaderService : ICxdfImportFileLoaderService
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly IDocumentArchiveFileService documentArchiveFileService;

        public CxdfImportFileLoaderService(IUserSessionManager userSessionManager, IDocumentArchiveFileService documentArchiveFileService)
        {
            this.userSessionManager = userSessionManager;
            this.documentArchiveFileService = documentArchiveFileService;
        }

        /// <summary>
        /// Načte obsah souboru do paměti versi 2
        /// </summary>
        /// <param name="fileContract"></param>
        /// <returns></returns>
        public async Task<CxdfDto> LoadData(ImportCxdfFileContract fileContract, bool OnlyMission = false)
        {
            var ms = await LoadFile(fileContract);
            var fileData = ms.ToArray();

            // The bytes were already copied out by ToArray, so the stream is no longer needed.
            ms.Close();
            // Decrypted bytes are gunzipped next; if they are not valid GZip data, GZipStream
            // throws InvalidDataException rather than returning null.
            fileData = Encryptor.DecryptFile(fileData);
            fileData = DecompressFile(fileData);

            CxdfDto cxdfDto = DeserializeFromJson(fileData);
            // Null here means the bytes were neither JSON with a non-null Data nor a recognised
            // legacy payload.
            if (cxdfDto == null)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    ClientMessage = new TranslatedClientMessage("CmdxImport_OlderVersionMessage"),
                });
            }
            // Every detail of every section must be Mission. A single other item rejects the whole
            // file, while sections with no details pass.
            if(OnlyMission)
            {
                foreach(var section in cxdfDto.Data)
                {
                    if(section.Details.Any(detail=>detail.Item != ExportItemEnum.Mission))
                        throw new ValidationErrorException(new ValidationError
                        {
                            ClientMessage = new TranslatedClientMessage("CmdxImport_OnlyMissionAllowedMessage"),
                        });
                }
            }

            try
            {
                // A null session sets UserId to null; any exception is swallowed below, leaving
                // UserId as it was deserialized.
                cxdfDto.UserId = (await userSessionManager.GetCurrentUserSession())?.UserId;
            }
            catch
            {
                // nevadí
            }

            return cxdfDto;
        }

        /// <summary>
        /// Try JSON first; fall back to the legacy NRBF payload format.
        /// </summary>
        private static CxdfDto DeserializeFromJson(byte[] fileData)
        {
            try
            {
                var dto = System.Text.Json.JsonSerializer.Deserialize<CxdfDto>(fileData);
                // JSON that parses but has no Data is treated like non-JSON and falls through to
                // the legacy check.
                if (dto?.Data != null)
                    return dto;
            }
            catch (System.Text.Json.JsonException)
            {
                // Not JSON — fall through to legacy NRBF path.
            }
            // The legacy path runs only when the payload check recognises the bytes; anything else
            // yields null, which LoadData reports as an older version.
            return NrbfLegacyDeserializer.IsBinaryFormatterPayload(fileData)
                ? NrbfLegacyDeserializer.TryDeserializeCxdf(fileData)
                : null;
        }

        /// <summary>
        /// Načte obsah souboru do paměti
        /// </summary>
        /// <param name="fileContract"></param>
        /// <returns></returns>
        private async Task<MemoryStream> LoadFile(ImportCxdfFileContract fileContract)
        {
            // An archive file id takes precedence; UploadedAttachment is used only when the id is
            // null.
            if (fileContract.DocumentArchiveFileId != null)
            {
                var downloadedFile = await documentArchiveFileService.DownloadFile(new FileLocationContract { FileId = fileContract.DocumentArchiveFileId });
                // Synchronous overload: the downloaded byte array is wrapped directly, and its
                // stream already starts at position 0.
                return GetFile(downloadedFile.Content);
            }
            return await GetFile(fileContract.UploadedAttachment);
        }

        /// <summary>
        /// Načte soubour do paměti.
        /// </summary>
        /// <param name="formFile">Komponenta s odkazem na nahraný soubor</param>
        /// <returns></returns>
        private async Task<MemoryStream> GetFile(IFormFile formFile)
        {
            var ms = new MemoryStream();
            await formFile.CopyToAsync(ms);

            // CopyToAsync leaves the position at the end, so it is rewound for callers that read
            // from the current position.
            ms.Position = 0;
            return ms;
        }
        private MemoryStream GetFile(byte[] fileContent)
        {
            return new MemoryStream(fileContent);
        }


        /// <summary>
        /// Provede dekompresi souboru pomocí GZIP algoritmu
        /// </summary>
        /// <param name="file">Soubor ke kompresi</param>
        /// <returns></returns>
        private byte[] DecompressFile(byte[] file)
        {
            // The output array is taken before the nested streams are disposed in reverse order.
            using (MemoryStream memoryStream = new MemoryStream(file))
            {
                using (GZipStream decompressionStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    using (MemoryStream outputStream = new MemoryStream())
                    {
                        decompressionStream.CopyTo(outputStream);
                        return outputStream.ToArray();
                    }
                }
            }
        }
    }
}
