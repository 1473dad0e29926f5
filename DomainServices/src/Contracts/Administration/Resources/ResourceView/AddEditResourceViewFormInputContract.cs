/*
 * Maps resource view form data, a name and a collection of FMS status values, to and from the
 * ResourceView entity. Duplicate checks are keyed on Name.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace Contracts.Administration.Resources.ResourceView
{
    public class AddEditResourceViewFormInputContract : IFormInputContract, IConvertableToEntity<DomainModel.Entitites.ResourceView>, IFillableFromEntity<DomainModel.Entitites.ResourceView>
    {
        public ICollection<FMSResourceStatusEnum> FMSStatuses { get; set; }

        public string Name { get; set; }
        public Guid? Id { get; set; }

        public void FillFromEntity(DomainModel.Entitites.ResourceView entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            FMSStatuses = entity.FMSStatuses;
        }

        /// <summary>
        /// Id is never written. FMSStatuses is assigned as the collection reference the contract
        /// holds, so a null FMSStatuses replaces the entity's collection with null.
        /// </summary>
        public DomainModel.Entitites.ResourceView GetEntity(DomainModel.Entitites.ResourceView? entity = null)
        {
            entity ??= new DomainModel.Entitites.ResourceView();

            entity.Name = Name;
            entity.FMSStatuses = FMSStatuses;

            return entity;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id.GetValueOrDefault(), new List<string>() { Name });
        }

        public AddEditResourceViewFormInputContract()
        {

        }

        public AddEditResourceViewFormInputContract(DomainModel.Entitites.ResourceView resourceView)
        {
            FillFromEntity(resourceView);
        }
    }

}
