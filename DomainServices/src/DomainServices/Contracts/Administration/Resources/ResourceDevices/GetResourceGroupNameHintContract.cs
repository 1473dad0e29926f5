/*
 * Copies the Id and Text of a ResourceGroupNameHint entity into a read contract, reading the
 * entity without null checks.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources.ResourceDevices
{
    public class GetResourceGroupNameHintContract
    {
        public Guid Id { get; set; }
        public string Text { get; set; }

        public GetResourceGroupNameHintContract(ResourceGroupNameHint resourceGroupNameHint)
        {
            Id = resourceGroupNameHint.Id;
            Text = resourceGroupNameHint.Text;
        }
    }
}
