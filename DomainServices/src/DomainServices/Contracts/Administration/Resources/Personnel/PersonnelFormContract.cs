/*
 * Personnel form model that adds the lists of service types and resource types to the input
 * contract. The service types come from the visible values of ResourceServicesEnum, each wrapped
 * in a ServiceTypeContract, and a null resource type list becomes an empty one. The entity
 * constructor runs that setup first, then copies the person's fields directly rather than through
 * FillFromEntity.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Administration.Resources.Personnel
{
    public class PersonnelFormContract : PersonnelFormInputContract
    {
        
        public List<ServiceTypeContract> ServiceTypes { get; set; }
        public List<ResourceTypeContract> ResourceTypes { get; internal set; }

        public PersonnelFormContract(List<ResourceTypeContract> resourceTypes)
        {
            ServiceTypes = EnumHelper.GetVisibleEnumValues<ResourceServicesEnum>().Select(type => new ServiceTypeContract(type)).ToList();
            ResourceTypes = resourceTypes ?? new List<ResourceTypeContract>();
        }

        public PersonnelFormContract(List<ResourceTypeContract> resourceTypes, DomainModel.Entitites.Personnel personnel) : this(resourceTypes)
        {
            this.Id = personnel.Id;
            this.FirstName = personnel.FirstName;
            this.LastName = personnel.LastName;
            this.ResourceTypeId = personnel.ResourceTypeId;
            this.SymbolId = personnel.SymbolId;
            this.HasScba = personnel.HasScba;
            this.ServiceType = personnel.ServiceType;
        }
    }
}
