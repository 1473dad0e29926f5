/*
 * Before each action runs, copies any bound argument named missionId into the request headers
 * under a lowercase key. Later code handling the same request can then read the current mission
 * from the headers.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;


namespace MiviZo.RestApi.Controllers.Base;

public abstract class BaseMapController(
    IRepository<Mission> missionRepository, 
    IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
    IMissionService missionService) : BaseGetMissionIdController(missionRepository, elsMissionTakeOverHistoryRepository, missionService)
{
    public override void OnActionExecuting(ActionExecutingContext context)
    {
        if (context.ActionArguments.ContainsKey("missionId"))
        {
            Request.Headers.Add("x-current-Mission-id".ToLower(),
                context.ActionArguments["missionId"]!.ToString());
        }
        // The base hook is called after the header is added, so any logic it runs already sees the
        // mission header.
        base.OnActionExecuting(context);
    }
}
