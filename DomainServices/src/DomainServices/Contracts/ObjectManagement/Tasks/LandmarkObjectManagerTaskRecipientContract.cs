/*
 * A recipient choice for a task: its id and display name.
 */
namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskRecipientContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
