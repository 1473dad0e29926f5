/*
 * Finds references to related records in synchronization contracts and swaps them for alternative
 * values supplied by per-type resolvers. FillDependencies walks a contract graph by reflection and
 * collects, per ResolveTypeEnum, the distinct Guids of properties marked [ResolveIfNotExists].
 * ResolveIfNotExists walks the graph the same way and overwrites each such Guid with what the
 * matching resolver returns. It passes the resolver a Guid-to-string dictionary that the caller's
 * dictionary shares per resolve type. Resolvers are fetched from the service provider on demand.
 */
using Attributes;
using DomainServices.Contracts.Synchronization;
using Services.NonExistsResolver;
using Enums;
using Interfaces.CommonServices;
using Microsoft.Extensions.DependencyInjection;
using System.Collections;
using System.Reflection;

namespace Services.CommonServices
{
    public class ResolveNoneExistsDependenciesService : IResolveNoneExistsDependenciesService
    {
        /// <summary>
        /// GetService pulls resolvers from this provider each time a value is needed. An enum value
        /// with no case there gives no resolver and therefore a null result.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        public ResolveNoneExistsDependenciesService(IServiceProvider serviceProvider) => _serviceProvider = serviceProvider;

        /// <summary>
        /// Ichga mos service-ni olib ulardan = ResolveIfNotExists(Guid key, Dictionary&lt;Guid, string&gt; dependenciesReference) degan methodni chaqirib olinyabdi
        /// </summary>
        /// <param name="type">resolvega misol NoneExistsAlarmKeywordResolverService uchun resolve type = ResolveTypeEnum.AlarmKeyword</param>
        /// <param name="key">alternative qiymat translate qilinyotgani</param>
        /// <returns>alternative qiymat</returns>
        private object GetAlternativeValue(ResolveTypeEnum type, Guid key, Dictionary<Guid, string> dependenciesReference)
            => GetService(type)?.ResolveIfNotExists(key, dependenciesReference);

        /// <summary>
        /// none exists resolverlarni reestr uchun
        /// </summary>
        private INoneExistsDependencyResolverService GetService(ResolveTypeEnum type) =>
            type switch
            {
                ResolveTypeEnum.User => _serviceProvider.GetRequiredService<NoneExistsUserResolverService>(),
                ResolveTypeEnum.ResourceType => _serviceProvider.GetRequiredService<NoneExistsResourceTypeResolverService>(),
                ResolveTypeEnum.Mission => _serviceProvider.GetRequiredService<NoneExistsMissionResolverService>(),
                ResolveTypeEnum.Department => _serviceProvider.GetRequiredService<NoneExistsDepartmentResolverService>(),
                ResolveTypeEnum.Role => _serviceProvider.GetRequiredService<NoneExistsRoleResolverService>(),
                ResolveTypeEnum.Symbol => _serviceProvider.GetRequiredService<NoneExistsSymboleResolverService>(),
                ResolveTypeEnum.AlarmKeyword => _serviceProvider.GetRequiredService<NoneExistsAlarmKeywordResolverService>(),
                ResolveTypeEnum.MissionPriority => _serviceProvider.GetRequiredService<NoneExistsMissionPriorityResolverService>(),
                ResolveTypeEnum.RadioChannel => _serviceProvider.GetRequiredService<NoneExistsRadioChannelResolverService>(),
                ResolveTypeEnum.VictimTriageLocation => _serviceProvider.GetRequiredService<NoneExistsVictimTriageLocationResolverService>(),
                ResolveTypeEnum.LandmarkObject => _serviceProvider.GetRequiredService<NoneExistsLandmarkObjectResolverService>(),
                ResolveTypeEnum.ResourceGroupTemplate => _serviceProvider.GetRequiredService<NoneExistsResourceGroupTemplateResolverService>(),
                ResolveTypeEnum.District => _serviceProvider.GetRequiredService<NoneExistsDistrictResolverService>(),
                ResolveTypeEnum.Personnel => _serviceProvider.GetRequiredService<NoneExistsPersonnelResolverService>(),
                ResolveTypeEnum.SpecialEquipment => _serviceProvider.GetRequiredService<NoneExistsSpecialEquipmentResolverService>(),
                _ => null,
            };

        /// <summary>
        /// object ichidagi referencega ega none exist fieldlarni ichidagi qiymatlarini olib dependenciesReference-ga KEY:ResolveTypeEnum turidagi va VALUE:Guid ni qo`shib qo`yadi bunga translate id ga kelgan id-lar ko`rinishida
        /// </summary>
        public void FillDependencies(object contract, Dictionary<ResolveTypeEnum, List<Guid>> dependenciesReference)
        {
            if (contract == null) return;

            var contractType = contract.GetType();
            // A BaseSynchronizationCreateContract<> wrapper is replaced by its Contract property,
            // so the payload's properties are scanned instead of the wrapper's.
            if (contractType.IsGenericType &&
                contractType.GetGenericTypeDefinition() == typeof(BaseSynchronizationCreateContract<>))
            {
                var contractObject = contractType.GetProperty("Contract");
                if (contractObject != null)
                {
                    contract = contractObject.GetValue(contract);
                }
            }

            // Anything that does not implement IResolveNoneExistsDependenciesContract contributes
            // nothing, including a wrapper whose Contract is null or of another type.
            if (contract is not IResolveNoneExistsDependenciesContract) return;

            var properties = contract.GetType().GetProperties();
            foreach (var property in properties)
            {
                var propertyValue = property.GetValue(contract);

                if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Null or empty lists are skipped. In a non-empty list, items that are not
                    // contracts are passed over one by one while the rest are still visited.
                    if (propertyValue is IEnumerable propertyAsEnumerable && propertyAsEnumerable.GetEnumerator().MoveNext())
                    {
                        foreach (var item in propertyAsEnumerable)
                        {
                            if (item is IResolveNoneExistsDependenciesContract propertyAsSavableToFolderRepositoryContract)
                            {
                                FillDependencies(propertyAsSavableToFolderRepositoryContract, dependenciesReference);
                            }
                        }
                    }
                }

                // This is decided by the declared property type, so a null value recurses into the
                // early null return above and adds nothing.
                if (typeof(IResolveNoneExistsDependenciesContract).IsAssignableFrom(property.PropertyType))
                {
                    FillDependencies(propertyValue, dependenciesReference);
                    continue;
                }

                // A Guid? property holding a value is boxed as Guid and matches here. A null
                // Guid?, a missing attribute or a non-Guid value is skipped.
                if (property.GetCustomAttribute<ResolveIfNotExistsAttribute>() is not ResolveIfNotExistsAttribute resolveIfNotExistsAttribute ||
                    propertyValue is not Guid propertyId) continue;

                if (!dependenciesReference.ContainsKey(resolveIfNotExistsAttribute.ResolveType))
                {
                    dependenciesReference.Add(resolveIfNotExistsAttribute.ResolveType, new List<Guid>());
                }

                // Each Guid is listed once per resolve type: two properties pointing at the same
                // user id give {User: [id]}.
                if (!dependenciesReference[resolveIfNotExistsAttribute.ResolveType].Contains(propertyId))
                {
                    dependenciesReference[resolveIfNotExistsAttribute.ResolveType].Add(propertyId);
                }
            }
        }

        /// <summary>
        /// Unlike FillDependencies, this method does not unwrap
        /// BaseSynchronizationCreateContract&lt;&gt; and detects nested contracts by runtime value
        /// rather than declared type. Its branches form an else-if chain, so list and
        /// nested-contract properties never reach the attribute check.
        /// </summary>
        public void ResolveIfNotExists(IResolveNoneExistsDependenciesContract contract, Dictionary<ResolveTypeEnum, Dictionary<Guid, string>> dependenciesReference)
        {
            var properties = contract.GetType().GetProperties();
            foreach (var property in properties)
            {
                var propertyValue = property.GetValue(contract);

                if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (propertyValue is IEnumerable propertyAsEnumerable &&
                        propertyAsEnumerable.GetEnumerator().MoveNext())
                    {
                        foreach (var item in propertyAsEnumerable)
                        {
                            if (item is IResolveNoneExistsDependenciesContract propertyAsSavableToFolderRepositoryContract)
                            {
                                ResolveIfNotExists(propertyAsSavableToFolderRepositoryContract, dependenciesReference);
                            }
                            else
                            {
                                // Iteration of this list stops at the first item that is not a
                                // contract, leaving the remaining items unresolved.
                                break;
                            }
                        }
                    }
                }
                else if (propertyValue is IResolveNoneExistsDependenciesContract propertyAsSavableToFolderRepositoryContract)
                {
                    ResolveIfNotExists(propertyAsSavableToFolderRepositoryContract, dependenciesReference);
                }
                else if (property.GetCustomAttribute<ResolveIfNotExistsAttribute>() is ResolveIfNotExistsAttribute resolveIfNotExistsAttribute &&
                    propertyValue is Guid propertyId)
                {
                    // The per-type dictionary is created and stored here, so every later property
                    // of the same resolve type, at any depth, gets the same instance.
                    if (!dependenciesReference.TryGetValue(resolveIfNotExistsAttribute.ResolveType, out Dictionary<Guid, string>? alternativeValue))
                    {
                        alternativeValue = new();
                        dependenciesReference[resolveIfNotExistsAttribute.ResolveType] = alternativeValue;
                    }

                    // The resolver receives the original Guid plus the shared dictionary.
                    // GetService returns null for an unmapped type, and then resolvedId is null.
                    var resolvedId = GetAlternativeValue(resolveIfNotExistsAttribute.ResolveType,
                                                         propertyId,
                                                         alternativeValue);

                    // The original Guid is overwritten with whatever the resolver returned, so the
                    // property's declared type must accept that value or SetValue throws.
                    property.SetValue(contract, resolvedId);
                }
            }
        }
    }
}
