/*
 * Turns an import file into a CmdxDto. The raw bytes come either from the document archive or from
 * an uploaded form file. They are decrypted, then gunzipped, then parsed by trying the current
 * JSON shape, a tuple-wrapper JSON shape and a binary record stream in that order. The first shape
 * that yields data wins. If none does, a validation error carrying a translated message key is
 * thrown; otherwise the current user's id is stamped on the result.
 */
using System.Text.Json;
using Common;
using Common.Encryption;
using Common.Exceptions;
using DomainServices.Contracts.Administration.CmdxImport;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Dto.Administration.Cmdx;
using DomainServices.Interfaces.Administration.CmdxImport;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Http;
using System.IO.Compression;

namespace DomainServices.Services.Administration.CmdxImport;

public class CmdxImportFileLoaderService : ICmdxImportFileLoaderService
{
    private readonly IDocumentArchiveFileService documentArchiveFileService;
    private readonly IUserSessionManager userSessionManager;

    public CmdxImportFileLoaderService(
        IDocumentArchiveFileService documentArchiveFileService,
        IUserSessionManager userSessionManager)
    {
        this.documentArchiveFileService = documentArchiveFileService;
        this.userSessionManager = userSessionManager;
    }

    /// <summary>
    /// The stored file must be gzip data that was then encrypted, because decryption runs before
    /// decompression. Bytes that are not gzip after decryption make the decompression step throw
    /// before any format is tried.
    /// </summary>
    public async Task<CmdxDto> LoadData(ImportCmdxFileContract cmdxFileContract)
    {
        var stream = await LoadFile(cmdxFileContract);

        // ToArray copies the whole buffer regardless of the stream position, so the stream can be
        // closed straight after.
        var fileData = stream.ToArray();
        stream.Close();

        fileData = Encryptor.DecryptFile(fileData);
        fileData = DecompressFile(fileData);

        // ── Try deserializing in order:
        // 1. Current format    → CmdxDto with Data
        // 2. Intermediate JSON → wrapper  { "Item1":[...], "Item2":null }
        // 3. Legacy binary     → NRBF record stream
        
        CmdxDto? result = DeserializeFromJson(fileData);

        // A null result means all three format attempts failed, including a binary payload that
        // was recognised but could not be read.
        if (result == null)
        {
            throw new ValidationErrorException(new ValidationError()
            {
                ClientMessage = new TranslatedClientMessage("CmdxImport_OlderVersionMessage")
            });
        }
        // UserId becomes null when there is no current session rather than failing the load.
        result.UserId = (await userSessionManager.GetCurrentUserSession())?.UserId;

        return result;
    }
    /// <summary>
    /// Only JsonException is caught, so any other exception from a JSON attempt propagates instead
    /// of falling through to the next format.
    /// </summary>
    private static CmdxDto? DeserializeFromJson(byte[] fileData)
    {
        // 1. Current format: CmdxDto wrapper with Data.
        try
        {
            var current = JsonSerializer.Deserialize<CmdxDto>(fileData);
            // JSON that parses but has no Data, for example an object with only Item1/Item2
            // properties, is not accepted here and moves on to the wrapper attempt.
            if (current?.Data != null)
                return current;
        }
        catch (JsonException)
        {
            // not current format – fall through
        }

        // 2. Intermediate format: { "Item1": [...any row types...], "Item2": null }
        try
        {
            var wrapper = JsonSerializer.Deserialize<LegacyCmdxWrapper>(fileData);
            if (wrapper?.Item1 != null)
                return new CmdxDto { Data = wrapper.Item1 };
        }
        catch (JsonException)
        {
            // not wrapper format – fall through
        }

        // 3. Legacy NRBF record stream.
        return NrbfLegacyDeserializer.IsBinaryFormatterPayload(fileData)
            ? NrbfLegacyDeserializer.TryDeserializeCmdx(fileData)
            : null;
    }

    /// <summary>
    /// An archive file id takes priority; the uploaded attachment is read only when no archive id
    /// is set.
    /// </summary>
    private async Task<MemoryStream> LoadFile(ImportCmdxFileContract cmdxFileContract)
    {
        if (cmdxFileContract.DocumentArchiveFileId != null)
        {
            var result = await documentArchiveFileService.DownloadFile(new FileLocationContract()
            {
                FileId = cmdxFileContract.DocumentArchiveFileId,
            });

            return GetFile(result.Content);
        }

        return await GetFile(cmdxFileContract.UploadedAttachment);
    }

    private async Task<MemoryStream> GetFile(IFormFile formFile)
    {
        var memoryStream = new MemoryStream();
        await formFile.CopyToAsync(memoryStream);
        // The position is rewound so that readers of the returned stream start at the first byte.
        memoryStream.Position = 0;

        return memoryStream;
    }

    private MemoryStream GetFile(byte[] fileContent)
    {
        return new MemoryStream(fileContent);
    }

    private byte[] DecompressFile(byte[] file)
    {
        using (var inputStream = new MemoryStream(file))
        using (var gzip = new GZipStream(inputStream, CompressionMode.Decompress))
        using (var outputStream = new MemoryStream())
        {
            gzip.CopyTo(outputStream);
            return outputStream.ToArray();
        }
    }

    /// <summary>
    /// Property names match the Item1/Item2 members that tuple serialization produces, so
    /// System.Text.Json can bind the intermediate format's top-level object.
    /// </summary>
    private sealed class LegacyCmdxWrapper
    {
        public List<Tuple<global::Common.Enums.Import1Enum, List<Tuple<global::Common.Enums.Import2Enum, List<object>>>>>? Item1 { get; set; }
        public string? Item2 { get; set; }
    }
}
