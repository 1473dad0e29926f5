/*
 * Rebuilds a mission's resource map-layer tree by merging a stored JSON list of flat layer
 * settings with the mission's current organogram areas, then serializes the tree back to JSON.
 * GetUpdatedConfiguration parses the stored nodes, and GetRoot builds a root with Available,
 * Staging and Mission branches. Each node finds its saved counterpart by node type, mission status
 * and, for area leaves, area id, and copies its visibility and transparency. A node with no saved
 * counterpart is visible with zero transparency. Staging and Mission query the repository for the
 * mission's non-deleted areas, so saved settings for areas the queries no longer return are
 * dropped.
 */
using System.Linq;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Services.Maps.Internal.ResourceLayers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DomainServices.Services.Maps.Internal;

internal class MapResourceLayerConfigurationSubservice : IMapResourceLayerConfigurationSubservice
{
    /// <summary>
    /// Only data source besides the input JSON, queried once by each of the Staging and Mission
    /// branches on every call.
    /// </summary>
    private readonly IRepository<OrganogramArea> organogramAreaRepository;

    /// <summary>
    /// Fallbacks applied whenever no saved node matches, so a missing or empty configuration yields
    /// a fully visible, opaque tree.
    /// </summary>
    private const bool DefaultVisibility = true;
    private const int DefaultTransparency = 0;

    public MapResourceLayerConfigurationSubservice(
        IRepository<OrganogramArea> organogramAreaRepository)
    {
        this.organogramAreaRepository = organogramAreaRepository;
    }

    /// <summary>
    /// Unusable input does not fail the call: null or malformed JSON produces the default tree, and
    /// the area leaves still come from the database.
    /// </summary>
    public async Task<string> GetUpdatedConfiguration(string jsonData, Guid missionId)
    {
        var currentConfiguraton = GetCurrentConfigurationPieces(jsonData);
        var root = await this.GetRoot(currentConfiguraton, missionId);
        return JsonConvert.SerializeObject(root);
    }

    private static IEnumerable<ResourceLayerInputModel> GetCurrentConfigurationPieces(string jsonData)
    {
        // Treating null as an empty list lets first-time callers with no stored configuration get
        // the default tree.
        if (jsonData == null)
        {
            return Enumerable.Empty<ResourceLayerInputModel>();
        }

        // Malformed JSON is discarded rather than propagated, so one bad saved value resets all
        // settings to defaults.
        try
        {
            return JsonConvert.DeserializeObject<IEnumerable<ResourceLayerInputModel>>(jsonData);
        }
        catch (JsonException)
        {
            return Enumerable.Empty<ResourceLayerInputModel>();
        }
    }

    private async Task<ResourceLayerRootOutputModel> GetRoot(IEnumerable<ResourceLayerInputModel> currentConfiguraton, Guid missionId)
    {
        // SingleOrDefault throws InvalidOperationException if the input holds more than one Root
        // node, so duplicates are not tolerated.
        var currentRootNode = currentConfiguraton.SingleOrDefault(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.Root);

        // The initializer runs in order, so the Staging query completes before the Mission query
        // starts.
        var root = new ResourceLayerRootOutputModel
        {
            NameTranslationKey = "TacticalMapView_Layers_ResourceManagement",
            Available = GetAvailable(currentConfiguraton),
            Staging = await this.GetStaging(currentConfiguraton, missionId),
            Mission = await this.GetMission(currentConfiguraton, missionId),
            IsVisible = currentRootNode?.IsVisible ?? DefaultVisibility,
            Transparency = currentRootNode?.Transparency ?? DefaultTransparency,
        };

        return root;
    }

    /// <summary>
    /// Builds a branch with no children and no database access; only its own saved flags are
    /// carried over.
    /// </summary>
    private static ResourceLayerResourcesInStatusOutputModel GetAvailable(IEnumerable<ResourceLayerInputModel> currentConfiguraton)
    {
        var currentAvailableNode = currentConfiguraton.SingleOrDefault(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.ResourcesInStatus && n.MissionStatus == ResourceMissionStatusEnum.Available);

        return new ResourceLayerResourcesInStatusOutputModel
        {
            NameTranslationKey = "CommonEnum_Available",
            MissionStatus = ResourceMissionStatusEnum.Available,
            IsVisible = currentAvailableNode?.IsVisible ?? DefaultVisibility,
            Transparency = currentAvailableNode?.Transparency ?? DefaultTransparency,
        };
    }

    private async Task<ResourceLayerResourcesInStatusOutputModel> GetStaging(IEnumerable<ResourceLayerInputModel> currentConfiguraton, Guid missionId)
    {
        // This lookup uses the same criteria as the one in GetStagingChildrenNodes, so the Staging
        // branch and its no-area leaf read the same saved values.
        var currentStagingNode = currentConfiguraton.SingleOrDefault(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.ResourcesInStatus && n.MissionStatus == ResourceMissionStatusEnum.Staging);

        return new ResourceLayerResourcesInStatusOutputModel
        {
            NameTranslationKey = "CommonEnum_Staging",
            MissionStatus = ResourceMissionStatusEnum.Staging,
            Children = await this.GetStagingChildrenNodes(currentConfiguraton, missionId).ToListAsync(),
            IsVisible = currentStagingNode?.IsVisible ?? DefaultVisibility,
            Transparency = currentStagingNode?.Transparency ?? DefaultTransparency,
        };
    }

    private async IAsyncEnumerable<BaseResourceLayerLeafOutputModel> GetStagingChildrenNodes(IEnumerable<ResourceLayerInputModel> currentConfiguraton, Guid missionId)
    {
        var currentNoOrganogramAreaNode = currentConfiguraton.SingleOrDefault(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.ResourcesInStatus && n.MissionStatus == ResourceMissionStatusEnum.Staging);

        // The leaf for resources without an area is always yielded first, before any area leaves.
        yield return new ResourceLayerNoOrganogramAreaResourcesOutputModel
        {
            NameTranslationKey = "TacticalMapView_Layers_NoStaging",
            MissionStatus = ResourceMissionStatusEnum.Staging,
            IsVisible = currentNoOrganogramAreaNode?.IsVisible ?? DefaultVisibility,
            Transparency = currentNoOrganogramAreaNode?.Transparency ?? DefaultTransparency,
        };

        // Materialized once so the per-area lookup below does not re-enumerate the input for each
        // area.
        var currentResourcesInOrganogramAreaNodes = currentConfiguraton.Where(n =>
            n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.OrganogramAreaResources &&
            n.MissionStatus == ResourceMissionStatusEnum.Staging).ToList();

        // Selects only the mission's Staging-type areas without a delete date and projects just
        // the three columns used; there is no ordering clause, so leaf order follows what the
        // query returns.
        var organogramAreas = await this.organogramAreaRepository.GetAll()
            .Where(o => o.MissionId == missionId && o.DeleteDate == null && o.Type == OrganogramAreaTypeEnum.Staging)
            .Select(o => new { o.Id, o.Name, o.Abbreviation })
            .ToListAsync();

        foreach (var organogramArea in organogramAreas)
        {
            // Throws if two saved nodes share this area id under the same status.
            var currentResourcesInOrganogramAreaNode =
                currentResourcesInOrganogramAreaNodes.SingleOrDefault(n => n.OrganogramAreaId == organogramArea.Id);

            yield return new ResourceLayerOrganogramAreaResourcesOutputModel
            {
                Name = $"{organogramArea.Abbreviation} - {organogramArea.Name}",
                MissionStatus = ResourceMissionStatusEnum.Staging,
                OrganogramAreaId = organogramArea.Id,
                IsVisible = currentResourcesInOrganogramAreaNode?.IsVisible ?? DefaultVisibility,
                Transparency = currentResourcesInOrganogramAreaNode?.Transparency ?? DefaultTransparency,
            };
        }
    }

    private async Task<ResourceLayerResourcesInStatusOutputModel> GetMission(IEnumerable<ResourceLayerInputModel> currentConfiguraton, Guid missionId)
    {
        // Same matching rule as the no-sector leaf lookup in GetMissionChildrenNodes, so both take
        // the same saved values.
        var currentMissionNode = currentConfiguraton.SingleOrDefault(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.ResourcesInStatus && n.MissionStatus == ResourceMissionStatusEnum.Mission);

        return new ResourceLayerResourcesInStatusOutputModel
        {
            NameTranslationKey = "CommonEnum_Mission",
            MissionStatus = ResourceMissionStatusEnum.Mission,
            Children = await this.GetMissionChildrenNodes(currentConfiguraton, missionId).ToListAsync(),
            IsVisible = currentMissionNode?.IsVisible ?? DefaultVisibility,
            Transparency = currentMissionNode?.Transparency ?? DefaultTransparency,
        };
    }

    /// <summary>
    /// Follows the same pattern as GetStagingChildrenNodes, but with a wider area filter and the
    /// Mission status on every leaf.
    /// </summary>
    private async IAsyncEnumerable<BaseResourceLayerLeafOutputModel> GetMissionChildrenNodes(IEnumerable<ResourceLayerInputModel> currentConfiguraton, Guid missionId)
    {
        var currentNoOrganogramAreaNode = currentConfiguraton.SingleOrDefault(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.ResourcesInStatus && n.MissionStatus == ResourceMissionStatusEnum.Mission);

        yield return new ResourceLayerNoOrganogramAreaResourcesOutputModel
        {
            NameTranslationKey = "TacticalMapView_Layers_NoSector",
            MissionStatus = ResourceMissionStatusEnum.Mission,
            IsVisible = currentNoOrganogramAreaNode?.IsVisible ?? DefaultVisibility,
            Transparency = currentNoOrganogramAreaNode?.Transparency ?? DefaultTransparency,
        };

        var currentResourcesInOrganogramAreaNodes = currentConfiguraton.Where(n =>
            n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.OrganogramAreaResources &&
            n.MissionStatus == ResourceMissionStatusEnum.Mission).ToList();

        // Includes Sector areas plus Staging areas that have both an abbreviation and a name. Such
        // a staging area can appear under both branches, and its two leaves keep separate settings
        // because their saved nodes differ by mission status.
        var organogramAreas = await this.organogramAreaRepository.GetAll()
            .Where(o => o.MissionId == missionId && o.DeleteDate == null && (o.Type == OrganogramAreaTypeEnum.Sector || (o.Type == OrganogramAreaTypeEnum.Staging && o.Abbreviation != null && o.Name != null)))
            .Select(o => new { o.Id, o.Name, o.Abbreviation })
            .ToListAsync();

        foreach (var organogramArea in organogramAreas)
        {
            var currentResourcesInOrganogramAreaNode =
                currentResourcesInOrganogramAreaNodes.SingleOrDefault(n => n.OrganogramAreaId == organogramArea.Id);

            // Saved settings are matched on the next load by MissionStatus together with
            // OrganogramAreaId.
            yield return new ResourceLayerOrganogramAreaResourcesOutputModel
            {
                Name = $"{organogramArea.Abbreviation} - {organogramArea.Name}",
                MissionStatus = ResourceMissionStatusEnum.Mission,
                OrganogramAreaId = organogramArea.Id,
                IsVisible = currentResourcesInOrganogramAreaNode?.IsVisible ?? DefaultVisibility,
                Transparency = currentResourcesInOrganogramAreaNode?.Transparency ?? DefaultTransparency,
            };
        }
    }
}
