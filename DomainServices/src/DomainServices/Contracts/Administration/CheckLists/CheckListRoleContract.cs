/*
 * Holds a role's id, name and short description.
 */
namespace DomainServices.Contracts.Administration.CheckLists;

public class CheckListRoleContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string ShortDescription { get; set; }
}
