/*
 * Defines file access for the processor: read JSON into a type, read raw text, read one value from
 * a settings file, and write text.
 */
using Newtonsoft.Json.Linq;

namespace MiviZo.SettingsProcessor.Interfaces;

public interface ISettingsProcessorFileService
{
    Task<T> ReadJsonStreamAsync<T>(StreamReader streamReader) where T : class;
    Task<T> ReadJsonFileAsync<T>(string filePath) where T : class;
    Task<string> ReadStringFileAsync(string filePath);

    /// <summary>
    /// The implementation passes keyToRead to SelectToken, so it is a JSON path such as A.B.
    /// </summary>
    Task<JToken> ReadSingleValueFromCommandXSettingsJsonAsync(string filePath, string keyToRead);
    
    Task WriteFileAsync(string filePath, string content);
}
