/*
 * Resolves subscription requests under "/central/logistic/" to concrete group names. The segment
 * after "logistic" picks a topic type, and each type builds its group from the options dictionary,
 * the caller's user session, or both. Some types also require the Logistics_Read right. The
 * segment constants are shared with LogisticTopicHelper, so the groups built here equal the topics
 * the server publishes to once the "/central" root is added. Returning false refuses the request,
 * and TopicHub then tries its next handler.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Security;
using DomainServices.Security.Sessions;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace MiviZo.SignalR.Abstracts.TopicHandlers;

public class LogisticHubBaseTopicHandler : CentralHubBaseTopicHandler
{
    private readonly IUserSessionManager _sessionManager;

    /// <summary>
    /// Lower-case path segments; the type segment is lower-cased before matching, so these must
    /// stay lower-case to be reachable.
    /// </summary>
    public const string MaterialRequestTopicPrefix = "material_request";
    public const string PredefinedMaterialTopic = "predefined_material";
    public const string StockTopicPrefix = "stock";
    public const string OrderTopicPrefix = "order";
    public const string MaterialRequestStatsTopicPrefix = "material_request_stats";
    public const string MaterialOrderStatsTopicPrefix = "material_order_stats";
    public const string InventoryTopicPrefix = "inventory";
    public const string OrganogramOrderTopicPrefix = "organogram_order";


    public LogisticHubBaseTopicHandler(IUserSessionManager sessionManager) =>
        _sessionManager = sessionManager;

    public override string HandlerPrefix => "logistic";

    protected override bool Subscribe(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = null!;

        if (topicParts.Count == 0) return false;

        // Check for 'logistic' prefix (case-insensitive)
        if (!topicParts[0].Equals(HandlerPrefix, StringComparison.OrdinalIgnoreCase))
            return false;

        topicParts.RemoveAt(0);

        if (topicParts.Count == 0) return false;

        // Lower-casing makes the type match case-insensitive, so "Stock" selects StockTopicPrefix.
        // The segments after the type are passed on, but no handler puts them into the group;
        // group keys come from options and the session.
        var topicType = topicParts[0].ToLower();
        topicParts.RemoveAt(0);

        return topicType switch
        {
            MaterialRequestTopicPrefix => HandleMaterialRequestTopic(topicParts, options, out group),
            PredefinedMaterialTopic => HandlePredefinedMaterialTopic(topicParts, options, out group),
            StockTopicPrefix => HandleStockTopic(topicParts, options, out group),
            OrderTopicPrefix => HandleOrderTopic(topicParts, options, out group),
            MaterialRequestStatsTopicPrefix => HandleMaterialRequestStatsTopic(topicParts, options, out group),
            MaterialOrderStatsTopicPrefix => HandleMaterialOrderStatsTopic(topicParts, options, out group),
            InventoryTopicPrefix => HandleInventoryTopic(topicParts, options, out group),
            OrganogramOrderTopicPrefix => HandleOrganogramOrderTopic(topicParts, options, out group),
            _ => false
        };
    }


    /// <summary>
    /// Requires a non-empty missionId Guid, a subscription that Enum.TryParse accepts as a
    /// LogisticsHubMaterialRequestSubscription name or number, and Logistics_Read. departmentId is
    /// optional, and an unparsable one is ignored, which widens the group to the whole mission.
    /// With missionId M, departmentId D and subscription S, the group is
    /// "/logistic/material_request/M/D/S"; without D it is "/logistic/material_request/M/S".
    /// </summary>
    private bool HandleMaterialRequestTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = null!;

        // Extract common options
        if (!options.TryGetValue("missionId", out var missionIdObj) ||
            !Guid.TryParse(missionIdObj?.ToString(), out var missionId) || missionId == Guid.Empty)
        {
            return false;
        }

        // Subscription is required
        if (!options.TryGetValue("subscription", out var subscriptionObj) ||
            !Enum.TryParse<Enums.LogisticsHubMaterialRequestSubscription>(subscriptionObj?.ToString(), out var subscription))
        {
            return false;
        }

        // Waits synchronously on the session check; the out parameter keeps this method from being
        // async.
        if (!IsAuthorizedAsync([PermissionRightsEnum.Logistics_Read]).Result)
        {
            return false;
        }

        Guid? departmentId = options.TryGetValue("departmentId", out var departmentIdObj) &&
                            Guid.TryParse(departmentIdObj?.ToString(), out var deptId)
            ? deptId
            : (Guid?)null;

        group = departmentId.HasValue
            ? $"/{HandlerPrefix}/{MaterialRequestTopicPrefix}/{missionId}/{departmentId}/{subscription}"
            : $"/{HandlerPrefix}/{MaterialRequestTopicPrefix}/{missionId}/{subscription}";
        return true;
    }

    /// <summary>
    /// Needs nothing from options or session; every caller joins the single group
    /// "/logistic/predefined_material".
    /// </summary>
    private bool HandlePredefinedMaterialTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = $"/{HandlerPrefix}/{PredefinedMaterialTopic}";
        return true;
    }

    /// <summary>
    /// Requires only a non-empty landmarkObjectId Guid; the group is
    /// "/logistic/stock/{landmarkObjectId}".
    /// </summary>
    private bool HandleStockTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = null!;

        if (!options.TryGetValue("landmarkObjectId", out var landmarkObjectIdObj) ||
            !Guid.TryParse(landmarkObjectIdObj?.ToString(), out var landmarkObjectId) || landmarkObjectId == Guid.Empty)
        {
            return false;
        }

        group = $"/{HandlerPrefix}/{StockTopicPrefix}/{landmarkObjectId}";
        return true;
    }

    /// <summary>
    /// Takes the department from the current user session and ignores options; when
    /// DepartmentStationId holds no Guid, the request is refused.
    /// </summary>
    private bool HandleInventoryTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        UserSessionContract userSession = _sessionManager.GetCurrentUserSession().Result;
        var departmentId = userSession.DepartmentStationId;

        group = null!;

        if (departmentId is not Guid)
        {
            return false;
        }

        group = $"/{HandlerPrefix}/{InventoryTopicPrefix}/{departmentId}";
        return true;
    }


    /// <summary>
    /// Requires a valid LogisticsHubOrderSubscription. A non-empty landmarkObjectId from options
    /// wins; otherwise the session's department is used. Both fill the same slot, so landmark L
    /// gives "/logistic/order/L/S" and department D gives "/logistic/order/D/S", matching the
    /// single id parameter of LogisticTopicHelper.GetOrderTopic.
    /// </summary>
    private bool HandleOrderTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = null!;

        // Subscription is required
        if (!options.TryGetValue("subscription", out var subscriptionObj) ||
            !Enum.TryParse<Enums.LogisticsHubOrderSubscription>(subscriptionObj?.ToString(), out var subscription))
        {
            return false;
        }

        Guid? landmarkObjectId = options.TryGetValue("landmarkObjectId", out var landmarkObjectIdObj) &&
                            Guid.TryParse(landmarkObjectIdObj?.ToString(), out var objId)&& objId != Guid.Empty
            ? objId
            : (Guid?)null;

        if (landmarkObjectId != null)
        {
            group = $"/{HandlerPrefix}/{OrderTopicPrefix}/{landmarkObjectId}/{subscription}";
        }
        else
        {
            UserSessionContract userSession = _sessionManager.GetCurrentUserSession().Result;
            var dId = userSession.DepartmentStationId;

            if (dId is not Guid departmentId)
            {
                return false;
            }

            group = $"/{HandlerPrefix}/{OrderTopicPrefix}/{dId}/{subscription}";
        }

        return true;
    }

    /// <summary>
    /// Same mission and Logistics_Read rules as material requests, but without a subscription. The
    /// optional key here is "departmentStationId", not "departmentId", and an unparsable value
    /// falls back to the mission-wide group "/logistic/material_request_stats/{missionId}".
    /// </summary>
    private bool HandleMaterialRequestStatsTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = null!;

        // Extract mission ID
        if (!options.TryGetValue("missionId", out var missionIdObj) ||
            !Guid.TryParse(missionIdObj?.ToString(), out var missionId) || missionId == Guid.Empty)
        {
            return false;
        }

        if (!IsAuthorizedAsync([PermissionRightsEnum.Logistics_Read]).Result)
        {
            return false;
        }

        Guid? departmentStationId = options.TryGetValue("departmentStationId", out var departmentStationIdObj) &&
                           Guid.TryParse(departmentStationIdObj?.ToString(), out var deptStationId)
           ? deptStationId
           : (Guid?)null;

        group = departmentStationId.HasValue
           ? $"/{HandlerPrefix}/{MaterialRequestStatsTopicPrefix}/{missionId}/{departmentStationId}"
           : $"/{HandlerPrefix}/{MaterialRequestStatsTopicPrefix}/{missionId}";
        return true;
    }


    /// <summary>
    /// Options alone cannot refuse the request. A non-empty landmarkObjectId gives
    /// "/logistic/material_order_stats/{landmarkObjectId}"; otherwise the session department is
    /// used, and only a missing department refuses.
    /// </summary>
    private bool HandleMaterialOrderStatsTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = null!;

        Guid? landmarkObjectId = options.TryGetValue("landmarkObjectId", out var landmarkObjectIdObj) &&
                            Guid.TryParse(landmarkObjectIdObj?.ToString(), out var objId) && objId != Guid.Empty
            ? objId
            : (Guid?)null;

        if (landmarkObjectId != null)
        {
            group = $"/{HandlerPrefix}/{MaterialOrderStatsTopicPrefix}/{landmarkObjectId}";
        }
        else
        {
            UserSessionContract userSession = _sessionManager.GetCurrentUserSession().Result;
            var departmentId = userSession.DepartmentStationId;
            if (departmentId is not Guid deptId)
            {
                return false;
            }
            group = $"/{HandlerPrefix}/{MaterialOrderStatsTopicPrefix}/{departmentId}";
        }

        return true;
    }

    /// <summary>
    /// Requires a non-empty organogramAreaId and a state that parses as MaterialOrderState; the
    /// group is "/logistic/organogram_order/{organogramAreaId}/{state}", with the state written by
    /// name.
    /// </summary>
    private bool HandleOrganogramOrderTopic(List<string> topicParts, Dictionary<string, object> options, out string group)
    {
        group = null!;

        if (!options.TryGetValue("organogramAreaId", out var organogramId) ||
            !Guid.TryParse(organogramId?.ToString(), out var organogramAreaId) || organogramAreaId == Guid.Empty)
        {
            return false;
        }

        if (!options.TryGetValue("state", out var stateObj) ||
            !Enum.TryParse<Enums.EntityEnums.MaterialOrderState>(stateObj?.ToString(), out var state))
        {
            return false;
        }

        group = $"/{HandlerPrefix}/{OrganogramOrderTopicPrefix}/{organogramAreaId}/{state}";
        return true;
    }

    /// <summary>
    /// Refuses when there is no current session. Otherwise it is true if the session has an active
    /// role carrying any one of the listed rights, not necessarily all of them.
    /// </summary>
    private async Task<bool> IsAuthorizedAsync(List<PermissionRightsEnum> requiredRights)
    {
        UserSessionContract? userSession = await _sessionManager.GetCurrentUserSession();

        if (userSession == null)
        {
            return false;
        }

        // Check if the user has the required rights
        return userSession.HasActiveRoleWithAnyRights(requiredRights);
    }
}
