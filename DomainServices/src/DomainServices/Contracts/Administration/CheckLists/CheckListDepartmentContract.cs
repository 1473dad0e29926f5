/*
 * Holds a department's id, name and abbreviation.
 */
namespace DomainServices.Contracts.Administration.CheckLists;

public class CheckListDepartmentContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }
}
