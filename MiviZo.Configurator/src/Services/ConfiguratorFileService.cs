/*
 * Reads and writes the configurator's JSON and HTML files and resources embedded in the assembly.
 * Plain file I/O and JSON stream parsing go to the settings-processor file service. HTML loading
 * and saving, and reading embedded resources, happen here directly.
 */
using MiviZo.SettingsProcessor.Interfaces;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MiviZo.Configurator.Interfaces;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace MiviZo.Configurator.Services;

public class ConfiguratorFileService : IConfiguratorFileService
{
    private ISettingsProcessorFileService settingsProcessorFileService;

    public ConfiguratorFileService(ISettingsProcessorFileService settingsProcessorFileService)
    {
        this.settingsProcessorFileService = settingsProcessorFileService;
    }
    public async Task<JObject?> ReadJsonFileAsJObjectAsync(string filePath)
    {
        var serializedContent = await settingsProcessorFileService.ReadStringFileAsync(filePath);
        // Returns null when the top-level JSON is not an object, for example an array.
        return JsonConvert.DeserializeObject(serializedContent) as JObject;
    }

    /// <summary>
    /// Read an embedded file as a string
    /// </summary>
    public async Task<string> ReadEmbeddedStringFileAsync(string fileName)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        // The name must be the full manifest resource name. When it is not found the stream is
        // null, and the StreamReader constructor then throws ArgumentNullException.
        Stream stream = assembly.GetManifestResourceStream(fileName)!;
        // Disposing the reader also disposes the resource stream.
        using var streamReader = new StreamReader(stream);
        return await streamReader.ReadToEndAsync();
    }

    /// <summary>
    /// Read an embedded json file
    /// </summary>
    public async Task<T?> ReadEmbeddedJsonFileAsync<T>(string fileName) where T : class
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        using Stream stream = assembly.GetManifestResourceStream(fileName)!;
        using var streamReader = new StreamReader(stream);
        return await settingsProcessorFileService.ReadJsonStreamAsync<T>(streamReader)!;
    }

    public HtmlDocument ReadHtmlFile(string filePath)
    {
        var htmlDoc = new HtmlDocument();
        htmlDoc.Load(filePath);
        return htmlDoc;
    }

    public async Task WriteJsonFileAsync<T>(string filePath, T data) where T : class
    {
        // Uses Json.NET default settings, so the output is compact, not indented.
        var serializedContent = JsonConvert.SerializeObject(data);
        await settingsProcessorFileService.WriteFileAsync(filePath, serializedContent);
    }

    public void WriteHtmlFile(string filePath, HtmlDocument htmlDocument)
    {
        // FileMode.Create truncates any existing file. FileShare.ReadWrite lets other handles read
        // or write the file while it is being saved.
        using var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 4096, true);
        htmlDocument.Save(fs);
    }
}
