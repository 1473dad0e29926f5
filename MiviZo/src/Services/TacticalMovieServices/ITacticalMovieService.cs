/*
 * Contract with one method that sets up a viewer for a map from a SignalR hub caller context.
 */
using Common.Enums.EntityEnums;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.Services.TacticalMovieServices
{
    public interface ITacticalMovieService
    {
        void CreateNewViewer(HubCallerContext context, Guid mapId);
    }
}
