/*
 * Fetches the content of an external map layer over HTTP with Basic authentication.
 * ConnectToLayerByIdAsync loads either a predefined layer by Id or a user map layer by ClientId,
 * takes the URL and user name, and decrypts the stored password with its salt. It then passes
 * these to ConnectToLayerByCredentialsAsync, which performs the GET and returns the response body.
 * Both methods log any exception and return null instead of throwing, so callers get null for a
 * missing layer, a bad password or a failed request alike.
 */
using DomainModel.Entitites.Maps;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Common.Logging;
using Common.Encryption;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MiviZo.Services.ProxyLayerService;

public class ProxyLayerService : IProxyLayerService
{
    private readonly IRepository<MapLayer> mapLayerRepository;
    private readonly IRepository<MapPredefinedLayer> mapPredefinedLayerRepository;
    private readonly ILogger logger;

    public ProxyLayerService(IRepository<MapLayer> mapLayerRepository,
        IRepository<MapPredefinedLayer> mapPredefinedLayerRepository, ILogger logger)
    {
        this.mapLayerRepository              = mapLayerRepository;
        this.mapPredefinedLayerRepository    = mapPredefinedLayerRepository;
        this.logger                          = logger;
    }

    /// <summary>
    /// isPredefinedLayer chooses the lookup: a predefined layer is matched on Id, while a map layer
    /// is matched on ClientId.
    /// </summary>
    public async Task<string> ConnectToLayerByIdAsync(Guid layerId, bool isPredefinedLayer)
    {
        string password = null;
        string url; 
        string username;
        try
        {
            if (isPredefinedLayer)
            {
                MapPredefinedLayer predefinedLayer =
                    await this.mapPredefinedLayerRepository.GetSingleOrDefaultAsync(x => x.Id == layerId);

                if (predefinedLayer == null)
                    throw new ObjectNotFoundException($"Cannot find MapPredefinedLayer with id {layerId}");

                url = predefinedLayer.Url;
                username = predefinedLayer.UserName;
                // A predefined layer without a stored password leaves password null, so the
                // credentials become the user name followed by a bare colon.
                if (predefinedLayer.Password != null)
                    password = RijndaelManagedEncryption.DecryptRijndael(predefinedLayer.Password, predefinedLayer.PasswordSalt);
            }
            else
            {
                MapLayer mapLayerEntity = await this.mapLayerRepository.GetSingleOrDefaultAsync(x => x.ClientId == layerId);

                if (mapLayerEntity == null)
                    throw new ObjectNotFoundException($"Cannot find MapLayer with ClientId {layerId}");

                JObject jsonDataObject = JObject.Parse(mapLayerEntity.JsonData);
                // A map layer keeps its URL inside JsonData under sourceLayerUrl; if that key is
                // missing, url is null and the GET fails in the next call.
                url = jsonDataObject["sourceLayerUrl"]?.ToString();
                username = mapLayerEntity.UserName;
                password = RijndaelManagedEncryption.DecryptRijndael(mapLayerEntity.Password, mapLayerEntity.PasswordSalt);
            }

            string content = await this.ConnectToLayerByCredentialsAsync(url, username, password);

            return content;
        }
        catch (Exception e)
        {
            // Catches the ObjectNotFoundException thrown above as well, so a missing layer reaches
            // the caller only as null.
            logger.Error(e);
        }

        return null;
    }

    public async Task<string> ConnectToLayerByCredentialsAsync(string url, string userName, string password)
    {
        try
        {
            using HttpClient client = new HttpClient();
            // For user "u" and password "p", the bytes of "u:p" encode to "dTpw", which gives the
            // header "Basic dTpw"; ASCII encoding turns any non-ASCII character into '?'.
            byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(userName + ":" + password);
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
            HttpResponseMessage response = await client.GetAsync(url);
            // The thrown exception is caught just below, so any non-success status code ends with
            // a logged error and a null result.
            if (!response.IsSuccessStatusCode)
                throw new Exception("Error connecting to Layer: " + url);
            string content = await response.Content.ReadAsStringAsync();
            return content;
        }
        catch (Exception e)
        {
            logger.Error(e);
        }

        return null;
    }
}
