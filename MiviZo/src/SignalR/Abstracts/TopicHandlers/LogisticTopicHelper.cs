/*
 * Builds the topic strings the server publishes to for logistic subscriptions. Each method repeats
 * the shape of the matching LogisticHubBaseTopicHandler group with "central/logistic" as root, so
 * GetStockTopic(L) returns "/central/logistic/stock/L", the group a client joins through that
 * handler. Enum arguments are written by name and Guids in the default hyphenated form, as in the
 * handler, so both sides produce identical text.
 */
using Common.Enums.EntityEnums;
using System;

namespace MiviZo.SignalR.Abstracts.TopicHandlers
{
    public static class LogisticTopicHelper
    {
        private const string HandlerPrefix = "central/logistic";

        /// <summary>
        /// The department-scoped and mission-wide forms are separate groups, because the
        /// subscription is the last segment in both; pass departmentId only to reach department
        /// subscribers.
        /// </summary>
        public static string GetMaterialRequestTopic(Guid missionId, Enums.LogisticsHubMaterialRequestSubscription subscription, Guid? departmentId = null)
        {
            return departmentId.HasValue
                ? $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.MaterialRequestTopicPrefix}/{missionId}/{departmentId}/{subscription}"
                : $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.MaterialRequestTopicPrefix}/{missionId}/{subscription}";
        }

        public static string GetPredefinedMaterialTopic()
        {
            return $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.PredefinedMaterialTopic}";
        }

        public static string GetStockTopic(Guid landmarkObjectId)
        {
            return $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.StockTopicPrefix}/{landmarkObjectId}";
        }

        /// <summary>
        /// id is either a landmark object id or a department id, matching whichever the order
        /// handler put into the group.
        /// </summary>
        public static string GetOrderTopic(Guid id, Enums.LogisticsHubOrderSubscription subscription)
        {
            return $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.OrderTopicPrefix}/{id}/{subscription}";
        }

        public static string GetMaterialRequestStatsTopic(Guid missionId,
            Guid? departmentStationId = null)
        {
            return departmentStationId.HasValue
                ? $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.MaterialRequestStatsTopicPrefix}/{missionId}/{departmentStationId}"
                : $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.MaterialRequestStatsTopicPrefix}/{missionId}";
        }

        public static string GetMaterialOrderStatsTopic(Guid id)
        {
            return $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.MaterialOrderStatsTopicPrefix}/{id}";
        }

        public static string GetInventoryTopic(Guid departmentId)
        {
            return $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.InventoryTopicPrefix}/{departmentId}";
        }

        public static string GetOrganogramOrderTopic(Guid organogramAreaId, Enums.EntityEnums.MaterialOrderState state)
        {
            return $"/{HandlerPrefix}/{LogisticHubBaseTopicHandler.OrganogramOrderTopicPrefix}/{organogramAreaId}/{state}";
        }
    }
}
