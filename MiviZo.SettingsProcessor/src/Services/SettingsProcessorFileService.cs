using System.Text.Json.Nodes;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using MiviZo.SettingsProcessor.Interfaces;
using MiviZo.SettingsProcessor.Validators;

namespace MiviZo.SettingsProcessor.Services;

/// <summary>
/// Reads and writes settings and configuration files; JSON writes also get a DatabaseProvider field
/// derived from DatabaseType.
/// </summary>
public class SettingsProcessorFileService : ISettingsProcessorFileService
{
    public async Task<T> ReadJsonStreamAsync<T>(StreamReader streamReader) where T : class
    {
        var jsonContent = await streamReader.ReadToEndAsync();

        return JsonConvert.DeserializeObject<T>(jsonContent);
    }

    public async Task<T> ReadJsonFileAsync<T>(string filePath) where T : class
    {
        // Throws ConfigurationFileException before opening, so a missing file never surfaces as
        // FileNotFoundException.
        ConfigurationFileValidator.Validate(filePath);

        T fileContent;
        using (var fs = new FileStream(
                         filePath,
                         FileMode.Open,
                         FileAccess.Read,
                         FileShare.Read,
                         bufferSize: 4096,
                         useAsync: true))
        {
            using (var streamReader = new StreamReader(fs))
            {
                fileContent = await ReadJsonStreamAsync<T>(streamReader);
            }
        }

        return fileContent;
    }

    public async Task<string> ReadStringFileAsync(string filePath)
    {
        ConfigurationFileValidator.Validate(filePath);

        var fileContent = string.Empty;
        using (var fs = new FileStream(
                         filePath,
                         FileMode.Open,
                         FileAccess.Read,
                         FileShare.Read,
                         bufferSize: 4096,
                         useAsync: true))
        {
            using (var streamReader = new StreamReader(fs))
            {
                fileContent = await streamReader.ReadToEndAsync();
            }
        }

        return fileContent;
    }

    /// <summary>
    ///     Converts the DatabaseType enum value to the corresponding DatabaseProvider string
    ///     and adds/updates the DatabaseProvider field in the JSON document.
    /// </summary>
    private static string AddOrUpdateDatabaseProvider(string json)
    {
        try
        {
            var rootNode = JsonNode.Parse(json);

            // Only a root object carrying DatabaseType is changed; other JSON is re-serialized
            // indented without a DatabaseProvider.
            if (rootNode is JsonObject rootObject &&
                rootObject.TryGetPropertyValue("DatabaseType", out var databaseTypeNode))
            {
                // GetValue<int> needs a numeric node; a string such as "PostgreSQL" throws
                // InvalidOperationException, which the JsonException catch does not handle.
                var databaseTypeValue = databaseTypeNode.GetValue<int>();
                // Mirrors DatabaseTypeEnum values; for example 3 gives "PostgreSQL", and any
                // unknown number falls back to "SqlServer".
                var providerName = databaseTypeValue switch
                {
                    1 => "SqlServer",
                    2 => "LocalDB",
                    3 => "PostgreSQL",
                    _ => "SqlServer"
                };

                rootObject["DatabaseProvider"] = providerName;
            }

            var jsonOptions = new System.Text.Json.JsonSerializerOptions { WriteIndented = true };

            return rootNode.ToJsonString(jsonOptions);
        }
        catch (System.Text.Json.JsonException ex)
        {
            Console.WriteLine(ex.Message);
            // Unparseable JSON is written back unchanged rather than stopping the write.
            return json;
        }
    }

    public async Task<JToken> ReadSingleValueFromCommandXSettingsJsonAsync(string configurableSettingsFilePath,
        string keyToRead)
    {
        var fileContent = await ReadStringFileAsync(configurableSettingsFilePath);

        // The file root must be an object; a JSON array or scalar leaves jsonContent null and
        // SelectToken throws.
        var jsonContent = JsonConvert.DeserializeObject(fileContent) as JObject;

        // keyToRead is a JSON path such as "ExecutionModeSettings.RunAsService"; a missing path
        // yields null, not an exception.
        var jToken = jsonContent.SelectToken(keyToRead);

        return jToken;
    }

    /// <summary>
    /// Asynchronously writes the specified content to a file at the specified file path. If the file already exists,
    /// its contents will be overwritten.
    /// </summary>
    /// <remarks>If the file exists, it will be overwritten. For JSON files the DatabaseProvider field is added or
    /// updated before writing. The method uses asynchronous file operations to avoid blocking the calling thread.</remarks>
    /// <param name="filePath">The path of the file to write to. Must not be null, empty, or consist only of white-space characters.</param>
    /// <param name="content">The content to write to the file.</param>
    /// <returns>A task that represents the asynchronous write operation.</returns>
    public async Task WriteFileAsync(string filePath, string content)
    {
        // The extension test ignores case, so ".JSON" files are rewritten too.
        if (Path.GetExtension(filePath).Equals(".json", StringComparison.OrdinalIgnoreCase))
        {
            content = AddOrUpdateDatabaseProvider(content);
        }

        // FileMode.Create truncates first, so a failure while writing leaves a partial or empty
        // file.
        using (var fs = new FileStream(
                         filePath,
                         FileMode.Create,
                         FileAccess.Write,
                         FileShare.ReadWrite,
                         bufferSize: 4096,
                         useAsync: true))
        {
            using (var streamWriter = new StreamWriter(fs))
            {
                await streamWriter.WriteAsync(content);
            }
        }
    }
}
