/*
 * Contract for connecting to a layer, either by id with a predefined-layer flag or by URL and
 * credentials. Both return a string asynchronously.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.Services.ProxyLayerService
{
    public interface IProxyLayerService
    {
        Task<string> ConnectToLayerByIdAsync(Guid layerId, bool isPredefinedLayer);
        Task<string> ConnectToLayerByCredentialsAsync(string url, string userName, string password);
    }
}
