/*
 * Defines the application-facing Branemex live operations. Instead of the client's raw tuples, the
 * MACS operations return DataResultContract or OperationResultContract and locate the target by a
 * resource id. ServiceConfiguration registers the implementation as a singleton, so one instance
 * serves every request.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts;
    using global::Contracts.Resources.BranemexLive;
    using DomainServices.Contracts.Common;
    using DomainServices.Contracts.Resources.BranemexLive;

    public interface IBranemexLiveApiService
    {
        #region GraphQL API Methods
        
        Task<(List<BranemexLiveVodsContract> Response, bool Success)> GetVodByStreamIds(BranemexLiveVodsRequest streamIds);

        /// <summary>
        /// Takes a videoSourceId in addition to the vodId, which the client method of the same name
        /// does not receive.
        /// </summary>
        Task<(string Response, bool Success)> GetOneTimeDownloadLink(string videoSourceId, string vodId);

        Task<(string Response, bool Success)> GetOneTimeStreamLink(string videoSourceId, string vodId);

        Task<BranemexLiveStreamTokenContract> GetToken(GetBranemexLiveStreamTokenContract contract);

        #endregion

        #region MACS API Methods

         /// <summary>
         /// Returns AddOperationResultContract, which is the add result type, even though the
         /// method can also update.
         /// </summary>
         Task<AddOperationResultContract> AddOrUpdateBranemexApiUser(BranemexLiveApiUserContract contract);

        Task<DataResultContract<MacsMapsResponseContract>> GetMacsMaps(Guid resourceId);

        Task<DataResultContract<MacsDroneSensorsResponseContract>> GetDroneSensors(Guid resourceId);

        Task<OperationResultContract> SetMacsMap(MacsMapContract contract);

        Task<OperationResultContract> DeleteMacsMap(Guid resourceId, string url);

        /// <summary>
        /// Needs both the resource id and the map URL, whereas the client's ClearMacsMap takes only
        /// the URL.
        /// </summary>
        Task<OperationResultContract> ClearMacsMap(Guid resourceId, string url);

        /// <summary>
        /// Returns a MacsBranemexMapContract chosen by resource and map name.
        /// </summary>
        Task<DataResultContract<MacsBranemexMapContract>> GetMacsSensorSettings(Guid resourceId, string mapName);

        #endregion
    }
}
