using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
    /// <summary>
    /// Authorization checks for each SignalR group type, plus the current stream group key per map.
    /// </summary>
    public interface IMapHubService
    {
        /// <summary>
        /// check if user is authroize to connect to group with grouptype map and identifier mapId 
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        Task<bool> CanUserConnectToMapHubAsync(Guid mapId);

        /// <summary>
        /// check if user is authroize to connect to group with grouptype mapstream and identifier mapId 
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        Task<bool> CanUserConnectToMapStreamHubAsync(Guid mapId);

        /// <summary>
        /// check if user is authroize to connect to group with grouptype missionmap and identifier missionId 
        /// </summary>
        /// <param name="missionId"></param>
        /// <returns></returns>
        Task<bool> CanUserConnectToMissionMapHubAsync(Guid missionId);

        /// <summary>
        /// check if user is authroize to connect to group with grouptype cockpitmap and identifier missionId 
        /// </summary>
        /// <param name="missionId"></param>
        /// <returns></returns>
        Task<bool> CanUserConnectToCockpitMapHub(Guid missionId);

        /// <summary>
        /// check if user is authroize to connect to group with grouptype mapobject and identifier mapId 
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        Task<bool> CanUserConnectToMapObjectHubAsync(Guid mapId);

        /// <summary>
        /// Refresh the current streaming group key.
        /// </summary>
        /// <param name="mapId"></param>
        void RefreshCurrentMapStreamGroupKey(Guid mapId);

        /// <summary>
        /// Return currently streaming group key.
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        string GetCurrentMapStreamGroupKey(Guid mapId);

        /// <summary>
        /// check if user is authroize to connect to group with grouptype tactical movie and identifier mapId 
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        Task<bool> CanUserConnectToTacticalMovieAsync(Guid mapId);
    }
}
