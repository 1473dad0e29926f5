/*
 * Clones map data for a cloned mission in two steps that share state. CloneMaps has the mission
 * map subservice create an online map for the clone and keeps its id. CloneMapElements then reads
 * the first non-deleted map of the source mission and posts one update event per element, each
 * targeting that stored id. Both steps run only when CloneMaps is set in the configuration, and
 * CloneMaps must run first on the same instance.
 */
using System.Linq;
using Common;
using Common.Enums;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.Operations;
using DomainServices.Dto.Synchronization.Mission;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Templates.Map;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Map;

internal class MapTemplateSubservice : IMapTemplateSubservice
{
    private readonly IMissionMapSubservice missionMapSubservice;
    private readonly IRepository<DomainModel.Entitites.Maps.Map> mapRepository;
    private readonly IRepository<MapElement> mapElementRepository;
    private readonly IMapEventFacade mapEventFacade;
    /// <summary>
    /// Set by DoCloning; it remains Guid.Empty if CloneMapElements runs before CloneMaps on this
    /// instance.
    /// </summary>
    private Guid clonedDefaultMapId;

    public MapTemplateSubservice(IMissionMapSubservice missionMapSubservice,
        IRepository<DomainModel.Entitites.Maps.Map> mapRepository,
        IRepository<MapElement> mapElementRepository,
        IMapEventFacade mapEventFacade)
    {
        this.missionMapSubservice = missionMapSubservice;
        this.mapRepository = mapRepository;
        this.mapElementRepository = mapElementRepository;
        this.mapEventFacade = mapEventFacade;
    }

    public async Task CloneMaps(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        if (cloneConfiguration.CloneMaps)
        {
            await this.DoCloning(clonedEntityDto);
        }
    }

    public async Task CloneMapElements(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        if (cloneConfiguration.CloneMaps)
        {
            var map = await this.mapRepository
                .GetMany(x => x.MissionId == clonedEntityDto.ClonedMission.SourceId && x.DeleteDate == null)
                .Include(x => x.MapElements)
                .FirstOrDefaultAsync();
            // A source mission without a non-deleted map produces no events.
            if (map == null)
            {
                return;
            }

            var elements = map.MapElements;
            var mapElementContracts = new List<MapElementEventContract>();

            foreach (var element in elements)
            {
                // Each element gets a fresh client id, and its JSON "id" is overwritten with that
                // id so the stored data and the contract agree.
                var contract = new StoreMapElementOperationContract
                {
                    MapId = clonedDefaultMapId,
                    ClientId = Guid.NewGuid()
                };

                if (!string.IsNullOrEmpty(element.JsonData))
                {
                    var jsonNode = System.Text.Json.Nodes.JsonNode.Parse(element.JsonData);
                    jsonNode["id"] = contract.ClientId;
                    contract.JsonData = jsonNode.ToJsonString();
                }

                var mapEvent = contract.ToEventContract(global::Common.Enums.EntityEnums.MapEventType.Update);
                mapElementContracts.Add(mapEvent);
            }

            // All events go to the facade in one call, even when the list is empty.
            await this.mapEventFacade.AddSimulationEventAsync(mapElementContracts);
        }
    }

    private async Task DoCloning(ClonedEntityDto clonedEntityDto)
    {
        // The trailing arguments are passed as null and false; the returned map's id is what the
        // later element events target.
        var clonedMap = await this.missionMapSubservice.AutoGenerateOnlineMapWhenNeeded(
            clonedEntityDto.ClonedMission.CloneId, null, null, null, false);

        this.clonedDefaultMapId = clonedMap.MapId;
    }
}
