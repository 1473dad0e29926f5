/*
 * Reads JSON, HTML and embedded resource files and writes JSON and HTML files. Embedded JSON is
 * returned as a typed object, and a file on disk as a JObject or an HtmlAgilityPack document.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace MiviZo.Configurator.Interfaces
{
    public interface IConfiguratorFileService
    {
        Task<JObject> ReadJsonFileAsJObjectAsync(string filePath);
        Task<string> ReadEmbeddedStringFileAsync(string fileName);
        Task<T> ReadEmbeddedJsonFileAsync<T>(string fileName) where T : class;
        HtmlDocument ReadHtmlFile(string filePath);
        Task WriteJsonFileAsync<T>(string filePath, T data) where T : class;
        void WriteHtmlFile(string filePath, HtmlDocument htmlDocument);
    }
}
