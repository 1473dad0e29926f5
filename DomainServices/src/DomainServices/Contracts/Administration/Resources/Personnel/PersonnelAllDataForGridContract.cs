/*
 * Bundles the personnel grid rows, the resource types and a service-type list into one payload
 * whose lists are set only inside the class. Callers pass the rows and resource types, and the
 * constructor builds the service types itself.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;

namespace DomainServices.Contracts.Administration.Resources.Personnel
{
    public class PersonnelAllDataForGridContract
    {
        public List<PersonnelGridContract> Personnel { get; private set; }
        public List<DomainServices.Contracts.Common.ServiceTypeContract> ServiceTypes { get; private set; }
        public List<ResourceTypeContract> ResourceTypes { get; private set; }

        public PersonnelAllDataForGridContract(List<PersonnelGridContract> personnel, List<ResourceTypeContract> resourceTypes)
        {
            // Stores the caller's list reference as is, so later changes to that list show up
            // here.
            Personnel = personnel;
            // Wraps each value that EnumHelper.GetVisibleEnumValues returns for
            // ResourceServicesEnum in a ServiceTypeContract, so this list follows that helper
            // rather than anything the caller supplies.
            ServiceTypes = EnumHelper.GetVisibleEnumValues<ResourceServicesEnum>().Select(type => new DomainServices.Contracts.Common.ServiceTypeContract(type)).ToList();
            ResourceTypes = resourceTypes;
        }
    }
}
