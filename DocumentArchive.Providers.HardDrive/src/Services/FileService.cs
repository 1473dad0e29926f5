/*
 * Keeps one site's metadata, its directory and file nodes, in memory as a JSON-backed
 * MetadataFile. Initialize must run first: it sets the site paths, creates the files folder and an
 * empty metadata file when they are missing, then loads the file. Items are added, updated and
 * removed through dictionaries found by node type. Dispose writes the whole metadata back,
 * retrying on IO errors.
 */
using System.Reflection;
using System.Text.Json;
using Polly;
using DocumentArchive.Providers.HardDrive.Extensions;
using DocumentArchive.Providers.HardDrive.Interfaces;
using DocumentArchive.Providers.HardDrive.Models;
using DocumentArchive.Abstractions.Exceptions;

namespace DocumentArchive.Providers.HardDrive.Services;

internal class FileService : IFileService, IDisposable
{
    private const string FilesStorageDirectory = "files";
    private const string MetadataFilename = "metadata.json";

    private bool disposed;
    private readonly SemaphoreSlim semaphore = new (1, 1);
    private readonly JsonSerializerOptions serializerOptions;

    private string? metadataFilePath;
    private string? filesStoragePath;
    private MetadataFile? metadataFile;

    public FileService()
    {
        serializerOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true
        };

        serializerOptions.Converters.Add(JsonConverterExtensions.DictionaryJsonConverterFactory.Default);
    }

    public async Task Initialize(string sitePath)
    {
        metadataFilePath = Path.Combine(sitePath, MetadataFilename);
        filesStoragePath = Path.Combine(sitePath, FilesStorageDirectory);

        if (!Directory.Exists(filesStoragePath))
        {
            Directory.CreateDirectory(filesStoragePath);
        }

        if (!File.Exists(metadataFilePath))
        {
            await CreateMetadataFile();
        }

        // Loading also clears the disposed flag, so an instance disposed after an earlier scope
        // saves again once it is initialized for the next one.
        await OpenMetadataFile();
    }

    public string GetFileStoragePath() => filesStoragePath!;

    public IDictionary<Guid, TNode> GetDictionary<TNode>() where TNode : Node
    {
        // Reflection picks the first MetadataFile property whose generic arguments include TNode,
        // for example a dictionary of Guid to FileNode when TNode is FileNode; the cast assumes
        // that property is an IDictionary<Guid, TNode>.
        var propertyInfo = metadataFile!.GetType().GetProperties()
            .FirstOrDefault(p => p.PropertyType.GetGenericArguments().Any(a => a == typeof(TNode)));


        return (IDictionary<Guid, TNode>)propertyInfo!.GetValue(metadataFile)!;
    }

    public void AddItem<TNode>(Guid id, TNode item) where TNode : Node
    {
        var propertyDictionary = GetDictionary<TNode>();
        // IDictionary.Add throws when the id is already present, whereas UpdateItem's indexer adds
        // or replaces.
        propertyDictionary.Add(id, item);
    }

    public void DeleteItem(Guid id)
    {
        // The id is removed from both dictionaries, since the caller does not say which kind of
        // node it names.
        metadataFile!.Directories.Remove(id);
        metadataFile.Files.Remove(id);
    }

    public void UpdateItem<TNode>(TNode item) where TNode : Node
    {
        var propertyDictionary = GetDictionary<TNode>();
        propertyDictionary[item.Id] = item;
    }

    private async Task CreateMetadataFile()
    {
        metadataFile = new MetadataFile();

        // IO errors are retried up to 10 times, 200 ms apart, which is about two seconds of
        // waiting. ExecuteAndCaptureAsync returns the last failure instead of throwing, and that
        // failure is rethrown wrapped below.
        var policy = Policy.Handle<IOException>()
            .WaitAndRetryAsync(10, _ => TimeSpan.FromMilliseconds(200));
        var policyResult = await policy.ExecuteAndCaptureAsync(async () =>
        {
            await using var file = File.Create(metadataFilePath!);
            await JsonSerializer.SerializeAsync(file, metadataFile, serializerOptions);
        });

        if (policyResult.FinalException != null)
        {
            throw new DocumentArchiveException("Error while creating metadata file", policyResult.FinalException);
        }
    }

    private async Task OpenMetadataFile()
    {
        var policy = Policy.Handle<IOException>()
            .WaitAndRetryAsync(10, _ => TimeSpan.FromMilliseconds(200));
        var policyResult = await policy.ExecuteAndCaptureAsync(async () =>
        {
            await using var file = File.OpenRead(metadataFilePath!);
            metadataFile = await JsonSerializer.DeserializeAsync<MetadataFile>(file, serializerOptions);
        });

        if (policyResult.FinalException != null)
        {
            throw new DocumentArchiveException("Error while opening metadata file", policyResult.FinalException);
        }

        disposed = false;
    }

    private async Task SaveMetadataFile()
    {
        // FileMode.Create truncates an existing file, so the saved JSON fully replaces the
        // previous content.
        await using var file = File.Open(metadataFilePath!, FileMode.Create);
        await JsonSerializer.SerializeAsync(file, metadataFile, serializerOptions);
    }

    /// <summary>
    /// Waits for the save, so the next scope reads the metadata written here.
    /// </summary>
    public void Dispose()
    {
        if (disposed) return;

        var policy = Policy.Handle<IOException>()
            .WaitAndRetryAsync(10, _ => TimeSpan.FromMilliseconds(200));
        // Dispose is synchronous, so it blocks on the async save; nothing is written until
        // Initialize has set a path and metadata has been loaded.
        var policyResult = policy.ExecuteAndCaptureAsync(async () =>
        {
            if (!string.IsNullOrEmpty(metadataFilePath) && metadataFile != null)
            {
                await SaveMetadataFile();
            }
        }).GetAwaiter().GetResult();

        if (policyResult.FinalException != null)
        {
            throw new DocumentArchiveException("Error while saving metadata file", policyResult.FinalException);
        }

        disposed = true;
    }

    ~FileService()
    {
        Dispose();
    }
}
