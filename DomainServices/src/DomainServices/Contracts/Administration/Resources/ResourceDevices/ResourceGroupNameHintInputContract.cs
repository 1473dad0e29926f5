/*
 * Maps a resource group name hint between its form input and the entity in both directions. The
 * entity constructor delegates to FillFromEntity, which copies Id and Text. GetEntity writes back
 * only Text, so the form never changes an entity's Id.
 */
using DomainModel.Entitites;

using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;


namespace DomainServices.Contracts.Administration.Resources.ResourceDevices
{
    public class ResourceGroupNameHintInputContract : global::Common.Abstrations.Interfaces.Administration.Common.IFormInputContractBase, IFormInputContract, IConvertableToEntity<ResourceGroupNameHint>, IFillableFromEntity<ResourceGroupNameHint>
    {
        public Guid? Id { get; set; }
        public string Text { get; set; }

        public ResourceGroupNameHintInputContract() { }

        public ResourceGroupNameHintInputContract(ResourceGroupNameHint resourceGroupNameHint) : this()
        {
            FillFromEntity(resourceGroupNameHint);
        }

        /// <summary>
        /// Ignores both Id and Text and always builds the contract from Guid.Empty.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Guid.Empty);
        }

        /// <summary>
        /// Updates the given entity in place and returns it, or creates a new one when none is
        /// passed; either way only Text is assigned.
        /// </summary>
        public ResourceGroupNameHint GetEntity(ResourceGroupNameHint? entity = null)
        {
            if (entity is null)
            {
                entity = new ResourceGroupNameHint();
            }

            entity.Text = Text;

            return entity;
        }

        public void FillFromEntity(ResourceGroupNameHint entity)
        {
            Id = entity.Id;
            Text = entity.Text;
        }
    }
}
