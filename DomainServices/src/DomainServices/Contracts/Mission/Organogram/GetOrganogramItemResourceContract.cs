/*
 * Holds one resource shown inside an organogram item, copied from its DTO together with an
 * optional FMS status contract.
 */
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Organogram;
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramItemResourceContract
    {
        public Guid ResourceId { get; set; }
        public Guid? SymbolId { get; set; }
        public string Name { get; set; }
        public string ResourceType { get; set; }
        public bool IsOrganogramLeadingResource { get; set; }
        public FMSResourceStatusResourceContract FMSResourceStatus { get; set; }

        public GetOrganogramItemResourceContract()
        {

        }

        public GetOrganogramItemResourceContract(GetOrganogramItemResourceDto resource)
        {
            ResourceId = resource.ResourceId;
            SymbolId = resource.SymbolId;
            Name = resource.Name;
            ResourceType = resource.ResourceType;
            IsOrganogramLeadingResource = resource.IsOrganogramLeadingResource;
            // An FMS status is wrapped only when the DTO has a value; a missing status stays null
            // rather than becoming a default status.
            FMSResourceStatus = !resource.FMSResourceStatus.HasValue ? null : new FMSResourceStatusResourceContract(resource.FMSResourceStatus.Value);
        }
    }
}
