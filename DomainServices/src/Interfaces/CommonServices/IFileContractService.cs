/*
 * Turns an IFileContract into a memory stream or an XML document, asynchronously.
 */
namespace Interfaces.CommonServices
{
    using System.IO;
    using System.Threading.Tasks;
    using System.Xml;

    public interface IFileContractService
    {
        Task<MemoryStream> GetMemoryStream(IFileContract contract);
        Task<XmlDocument> GetXmlDocument(IFileContract contract);
    }
}
