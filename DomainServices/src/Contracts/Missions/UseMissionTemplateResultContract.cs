/*
 * Result of applying a mission template. It takes success and message from OperationResultContract
 * and adds a list that pairs each resource with its usage data.
 */
using System;
using System.Collections.Generic;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;

namespace Contracts.Missions
{
    public class UseMissionTemplateResultContract : OperationResultContract
    {
        /// <summary>
        /// The list passed in replaces the empty default, so a null argument leaves
        /// ResourcesUsageList null.
        /// </summary>
        public UseMissionTemplateResultContract(bool success, List<Tuple<Resource, GetResourceUsageContract>> resourcesUsageList, string message = "") : base(success, message)
        {
            this.ResourcesUsageList = resourcesUsageList;
        }

        public List<Tuple<Resource, GetResourceUsageContract>> ResourcesUsageList { get; set; } = new();
    }
}
