using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common;
using Common.Exceptions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Controllers;

/// <summary>
/// Every action needs an authenticated user; anonymous calls get 401 before reaching the service.
/// </summary>
[Route("api/checklist")]
[ApiController]
[Authorize]
public class CheckListController : BaseRestApiController
{
    private readonly ICheckListRestApiService checkListRestApiService;

    public CheckListController(ICheckListRestApiService checkListRestApiService)
    {
        this.checkListRestApiService = checkListRestApiService;
    }

    /// <summary>
    /// Hent alle sjekklistene.
    /// </summary>
    /// <remarks>
    /// Henter alle sjekklistene.
    ///
    /// **Sample request:**
    ///
    ///     GET api/checklist
    /// </remarks>
    /// <returns>Liste over sjekklister</returns>
    [HttpGet]
    [SwaggerResponse(StatusCodes.Status200OK)]
    [SwaggerResponse(StatusCodes.Status401Unauthorized, "Unauthorized")]
    [SwaggerResponse(StatusCodes.Status500InternalServerError, Type = typeof(ServerErrorResult))]
    public async Task<List<CheckListRestApiContract>> Get()
    {
        // Returns the service list as it is; an empty list gives 200 with an empty array.
        return await checkListRestApiService.GetAll();
    }

    /// <summary>
    /// Henter sjekklistene som er knyttet til et oppdragsnokkelord.
    /// </summary>
    /// <remarks>
    /// Henter sjekklistene for oppdragsnokkelordet.
    ///
    /// **Sample request:**
    ///
    ///     GET api/checklist/Brannoppdrag
    /// </remarks>
    /// <param name="missionKeyword">Oppdragsnokkelordet</param>
    /// <returns>Sjekklistene for oppdragsnokkelordet</returns>
    [HttpGet("{missionKeyword}")]
    [SwaggerResponse(StatusCodes.Status200OK)]
    [SwaggerResponse(StatusCodes.Status401Unauthorized, "Unauthorized")]
    [SwaggerResponse(StatusCodes.Status404NotFound, "Not Found")]
    [SwaggerResponse(StatusCodes.Status500InternalServerError, Type = typeof(ServerErrorResult))]
    public async Task<List<CheckListRestApiContract>> Get(string missionKeyword)
    {
        // The keyword is decoded again after routing, so keywords with encoded characters such as
        // slashes can reach the service in readable form.
        missionKeyword = UrlParameterDecode(missionKeyword);

        // Lookup is by the decoded keyword; whether a missing keyword gives 404 or an empty list
        // is decided by the service.
        return await checkListRestApiService.Get(missionKeyword);
    }
}
