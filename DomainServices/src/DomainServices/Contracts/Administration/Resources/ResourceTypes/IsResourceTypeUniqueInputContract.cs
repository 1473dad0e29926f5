/*
 * Input for a resource type uniqueness query: the check scope, the type text, an optional service
 * type and an optional id to leave out.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    public class IsResourceTypeUniqueInputContract
    {
        public IsUniqueCheckScopeEnum Scope { get; set; }
        public string? Type { get; set; }
        public ResourceServicesEnum? ServiceType { get; set; }
        public Guid? ExcludeId { get; set; }

        public IsResourceTypeUniqueInputContract() { }

        /// <summary>
        /// excludeId is optional and defaults to null, meaning no id is left out.
        /// </summary>
        public IsResourceTypeUniqueInputContract(IsUniqueCheckScopeEnum scope, string type, ResourceServicesEnum? serviceType,
            Guid? excludeId = null)
        {
            Scope = scope;
            Type = type;
            ServiceType = serviceType;
            ExcludeId = excludeId;
        }
    }
}
