/*
 * A single text suggestion for naming a resource group.
 */
namespace DomainServices.Contracts.Mission.Resources;

public class ResourceGroupNameHintContract
{
    public string Text { get; set; }
}
