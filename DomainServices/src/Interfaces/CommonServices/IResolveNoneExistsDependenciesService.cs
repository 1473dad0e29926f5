/*
 * Works on contracts using dependency maps grouped by ResolveTypeEnum. Resolution takes
 * Guid-to-string maps, while filling takes Guid lists.
 */
namespace Interfaces.CommonServices
{
    using Enums;
    using System;
    using System.Collections.Generic;

    public interface IResolveNoneExistsDependenciesService
    {
        void ResolveIfNotExists(
            IResolveNoneExistsDependenciesContract contract,
            Dictionary<ResolveTypeEnum, Dictionary<Guid, string>> dependenciesReference);

        /// <summary>
        /// The contract is typed as plain object, so any type can be passed.
        /// </summary>
        void FillDependencies(
            object contract,
            Dictionary<ResolveTypeEnum, List<Guid>> dependenciesReference);
    }
}
