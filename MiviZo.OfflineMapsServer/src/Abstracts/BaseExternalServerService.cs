/*
 * Fetches PNG map tiles over HTTP from a base URL read from configuration under a key that each
 * subclass supplies. The constructor resolves the URL once by reading the abstract BaseUrlKey, so
 * subclasses must return that key without relying on fields set in their own constructors, which
 * have not run yet. GetTilePng builds the tile address and returns a PNG contract.
 */
using System.Threading.Tasks;
using MiviZo.OfflineMapsServer.Contracts.Responses;
using Common;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace MiviZo.OfflineMapsServer.Abstracts
{
    public abstract class BaseExternalServerService
    {
        protected abstract string BaseUrlKey { get; }

        private string BaseUrl { get; }
        protected BaseExternalServerService(IConfiguration configuration)

        {
            
            BaseUrl = GetBaseUrl(configuration);
        }

        public virtual async Task<ExternalServerResponseContract> GetTilePng(int level, int col, int row)
        {
            // Content starts as an empty array, so a non-success status or any exception still
            // returns a non-null, empty PNG body rather than failing.
            var data = new ExternalServerResponseContract { Content = new byte[] { }, MimeType = "image/png" };
            try
            {
             
                // For level 3, column 5, row 2 the request goes to "{BaseUrl}/3/5/2.png".
                var url = $"{ BaseUrl }/{ level }/{ col }/{ row }.png";
                using(var httpClient = new System.Net.Http.HttpClient())
                {   
                    var response = await httpClient.GetAsync(url);
                    
                    if (response.IsSuccessStatusCode)
                    {
                        data.Content = await response.Content.ReadAsByteArrayAsync();
                    }
                    return data;
                }
             
            }
            catch
            {
              return data;
            }
        }

        private string GetBaseUrl(IConfiguration configuration)
        {
            return configuration.GetValue<string>(BaseUrlKey);
        }
    }
}
