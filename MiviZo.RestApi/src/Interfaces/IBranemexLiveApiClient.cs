/*
 * Defines the low-level client calls to the Branemex live service, split into GraphQL video
 * operations and MACS map and sensor operations. Most calls return tuples that carry a Success
 * flag next to the response, and the MACS calls add a Type string, so callers must check the flag
 * before they use the response.
 */
namespace MiviZo.RestApi.Interfaces
{
    using MiviZo.RestApi.Contracts;
    using global::Contracts.Resources.BranemexLive;
    using DomainServices.Contracts.Common;
    using DomainServices.Contracts.Resources.BranemexLive;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IBranemexLiveApiClient
    {
        #region GraphQL API Methods

        /// <summary>
        /// The whole request object is passed on, so the stream ids are carried inside
        /// BranemexLiveVodsRequest instead of being separate parameters.
        /// </summary>
        Task<(List<BranemexLiveVodsContract> Response, bool Success)> GetVodByStreamIds(BranemexLiveVodsRequest streamIds);

        Task<(string Response, bool Success)> GetOneTimeDownloadLink(string vodId);

        Task<(string Response, bool Success)> GetOneTimeStreamLink(string vodId);

        Task<BranemexLiveStreamTokenContract> GetToken(GetBranemexLiveStreamTokenContract contract);

        /// <summary>
        /// Reports success only as a bool and returns no response data.
        /// </summary>
        Task<bool> SetCredentials(string username, string password);

        #endregion

        #region MACS API Methods

        Task<(MacsMapsResponseContract Response, bool Success, string Type)> GetMacsMaps();
        Task<bool> SetMacsMap(MacsBranemexMapContract map);
        /// <summary>
        /// Identifies the map to delete only by its URL.
        /// </summary>
        Task<bool> DeleteMacsMap(string url);
        Task<(bool Success, string Type)> ClearMacsMap(string mapUrl);
        Task<(MacsDroneSensorsResponseContract Response, bool Success, string Type)> GetDroneSensors(string droneName);
        Task<(MacsBranemexMapContract Response, bool Success, string Type)> GetMacsMap(string source);

        #endregion
    }
}
