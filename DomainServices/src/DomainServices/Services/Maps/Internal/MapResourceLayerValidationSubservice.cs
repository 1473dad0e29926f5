/*
 * Checks the JSON resource layer configuration held by a map resource layer event before it is
 * accepted. IsValid deserializes the JSON into a list of input nodes. It then runs one check per
 * node type, and the first check that fails stops the rest. The rules are: every node type must be
 * a defined enum value, and there may be at most one root. Root nodes carry no mission status or
 * area, and the three resource node types each have their own mission status and area rules.
 * Transparency must stay between 0 and 100 for all of them.
 */
using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Services.Maps.Internal.ResourceLayers;
using Newtonsoft.Json;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Maps.Internal;

/// <summary>
/// Walidacja treści heterogenicznej struktury JSON mapy warstw zasobów (<see cref="MapResourceLayerEventContract"/>.JsonData).
/// </summary>
internal class MapResourceLayerValidationSubservice : IMapResourceLayerValidationSubservice
{
    public bool IsValid(MapResourceLayerEventContract contract)
    {
        // A missing payload means there is no layer configuration to check, so it is accepted.
        if (contract.JsonData is null)
        {
            return true;
        }

        try
        {
            // JSON that reads as a bare null yields null here and is rejected by the next check,
            // while malformed JSON ends in the catch below.
            var parsedData = JsonConvert.DeserializeObject<IEnumerable<ResourceLayerInputModel>>(contract.JsonData);

            return
                parsedData is not null &&
                CheckNodeTypes(parsedData) &&
                CheckRootNode(parsedData) &&
                CheckResourceInStatusNodes(parsedData) &&
                CheckNoOrganogramAreaResourcesNodes(parsedData) &&
                CheckOrganogramAreaResourcesNodes(parsedData);
        }
        catch (JsonException)
        {
            return false;
        }
    }

    /// <summary>
    /// Rejects node types that parse but are not defined in the enum, such as an out-of-range
    /// number.
    /// </summary>
    private static bool CheckNodeTypes(IEnumerable<ResourceLayerInputModel> parsedData)
    {
        return !parsedData
            .Any(n => !Enum.IsDefined(typeof(MapResourceLayerConfigurationNodeTypeEnum), n.NodeType));
    }

    /// <summary>
    /// Zero roots pass, but two or more fail.
    /// </summary>
    private bool CheckRootNode(IEnumerable<ResourceLayerInputModel> parsedData)
    {
        var rootNodes = parsedData
            .Where(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.Root)
            .ToList();

        if (rootNodes.Count > 1)
        {
            return false;
        }

        if (rootNodes.Any(n => n.MissionStatus.HasValue))
        {
            return false;
        }

        if (rootNodes.Any(n => n.OrganogramAreaId.HasValue))
        {
            return false;
        }

        if (rootNodes.Any(n => !HasValidTransparency(n)))
        {
            return false;
        }

        return true;
    }

    private static bool CheckResourceInStatusNodes(IEnumerable<ResourceLayerInputModel> parsedData)
    {
        var nodes = parsedData
            .Where(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.ResourcesInStatus)
            .ToList();

        if (nodes.Any(n => !HasValidMissionStatus(n)))
        {
            return false;
        }

        if (nodes.Any(n => !HasValidTransparency(n)))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// These nodes need a defined mission status but must not name an organogram area.
    /// </summary>
    private static bool CheckNoOrganogramAreaResourcesNodes(IEnumerable<ResourceLayerInputModel> parsedData)
    {
        var nodes = parsedData
            .Where(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.NoOrganogramAreaResources)
            .ToList();

        if (nodes.Any(n => !HasValidMissionStatus(n)))
        {
            return false;
        }

        if (nodes.Any(n => n.OrganogramAreaId.HasValue))
        {
            return false;
        }

        if (nodes.Any(n => !HasValidTransparency(n)))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike the previous check, these nodes must name an organogram area.
    /// </summary>
    private static bool CheckOrganogramAreaResourcesNodes(IEnumerable<ResourceLayerInputModel> parsedData)
    {
        var nodes = parsedData
            .Where(n => n.NodeType == MapResourceLayerConfigurationNodeTypeEnum.OrganogramAreaResources)
            .ToList();

        if (nodes.Any(n => !HasValidMissionStatus(n)))
        {
            return false;
        }

        if (nodes.Any(n => !n.OrganogramAreaId.HasValue))
        {
            return false;
        }

        if (nodes.Any(n => !HasValidTransparency(n)))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A status that is absent fails, as does any value outside ResourceMissionStatusEnum.
    /// </summary>
    private static bool HasValidMissionStatus(ResourceLayerInputModel node)
    {
        return node.MissionStatus.HasValue &&
            Enum.IsDefined(typeof(ResourceMissionStatusEnum), node.MissionStatus.Value);
    }

    private static bool HasValidTransparency(ResourceLayerInputModel node)
    {
        // Both bounds are inclusive, so 0 and 100 pass while -1 and 101 fail.
        return node.Transparency is >= 0 and <= 100;
    }
}
