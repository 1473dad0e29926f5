/*
 * Serves read-only cockpit views of a mission's map objects over HTTP to authenticated callers who
 * hold the Cockpit_Read right. Each marker endpoint passes its route value to the injected map
 * object service and returns the collection it gets back in a 200 response without reshaping it.
 * The weather endpoint works differently: it queries the map repository directly and returns the
 * first stored weather JSON it finds for the mission.
 */
using System.Linq.Expressions;
using MiviZo.Attributes.Authorization;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.MapObjects.Damages;
using DomainServices.Contracts.MapObjects.Messages;
using DomainServices.Contracts.MapObjects.MapMarkers;
using DomainServices.Contracts.MapObjects.Missions;
using DomainServices.Contracts.MapObjects.OrganogramAreas;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.MapObjects.Victims;
using DomainServices.Interfaces.Maps;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Common.Enums.EntityEnums;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.Controllers.MapObjects;

/// <summary>
/// Every action below is prefixed with api/cockpit, and the class-level HasAnyRight check applies
/// to all of them on top of the plain authentication requirement.
/// </summary>
[ApiController]
[Authorize]
[Route("api/cockpit")]
[HasAnyRight(PermissionRightsEnum.Cockpit_Read)]
public class CockpitMapObjectController : Controller
{
    private readonly IMapObjectService mapObjectService;
    private readonly IRepository<Map> mapRepository;

    public CockpitMapObjectController(
        IMapObjectService mapObjectService, 
        IRepository<Map> mapRepository
    )
    {
        this.mapObjectService = mapObjectService;
        this.mapRepository = mapRepository;
    }

    #region API
    /// <summary>
    /// Unlike the mission-scoped endpoint below, this calls the service's unscoped lookup, which
    /// returns all resource markers.
    /// </summary>
    [HttpGet("objects/resources")]
    public async Task<ActionResult<IEnumerable<GetResourceMarkerContract>>> GetAllResources(Guid missionId)
    {
        var resourceMarkers = await mapObjectService.GetAllResourceMarkersAsync();

        return Ok(resourceMarkers);
    }

    [HttpGet("{missionId}/objects/resource")]
    public async Task<ActionResult<IEnumerable<GetResourceMarkerContract>>> GetAllResourcesFromMission(Guid missionId)
    {
        var resourceMarkers = await mapObjectService.GetResourceMarkersByMissionAsync(missionId);

        return Ok(resourceMarkers);
    }

    [HttpGet("{missionId}/objects/message")]
    public async Task<ActionResult<IEnumerable<GetMessageMarkerContract>>> GetAllMessages(Guid missionId)
    {
        var result = await mapObjectService.GetMessageMarkersByMissionAsync(missionId);

        return Ok(result);
    }

    [HttpGet("{missionId}/objects/victim")]
    public async Task<ActionResult<IEnumerable<GetVictimMarkerContract>>> GetAllVictims(Guid missionId)
    {
        var result = await mapObjectService.GetVictimMarkersByMissionAsync(missionId);

        return Ok(result);
    }

    [HttpGet("{missionId}/objects/organogram-area")]
    public async Task<ActionResult<IEnumerable<GetOrganogramAreaMarkerContract>>> GetAllOrganogramArea(Guid missionId)
    {
        var organogramArea = await mapObjectService.GetOrganogramAreaMarkersByMissionAsync(missionId);

        return Ok(organogramArea);
    }

    [HttpGet("{missionId}/objects/departments")]
    public async Task<ActionResult<IEnumerable<GetOrganogramAreaMarkerContract>>> GetAllDepartments(Guid missionId)
    {
        var departments = await mapObjectService.GetDepartmentMarkerAsync(missionId);

        return Ok(departments);
    }

    [HttpGet("{missionId}/weather")]
    public async Task<ActionResult<GetResourceMarkerContract>> GetAnyWeatherInfo(Guid missionId)
    {
        // Picks a map of the mission that has no DeleteDate and whose weather JSON has content, so
        // null, empty and literal "{}" values are skipped. For example, if one map stores "{}" and
        // another stores any other non-empty JSON, the second map's string is returned.
        // AsNoTracking keeps this read out of change tracking, and the Select reads only the JSON
        // column.
        var result = await mapRepository
            .GetMany(m => m.MissionId == missionId 
                         && m.DeleteDate == null 
                         && m.WeatherInfoJson != null 
                         && m.WeatherInfoJson != "" 
                         && m.WeatherInfoJson != "{}")
            .AsNoTracking()
            .Select(m => m.WeatherInfoJson)
            .FirstOrDefaultAsync();

        // The JSON string is returned without being parsed. When no map qualifies the value is
        // null, and the default output formatters turn that into an empty 204 response rather than
        // an error.
        return Ok(result);
    }
    #endregion
}
