/*
 * A single check list entry, identified only by its name.
 */
namespace DomainServices.Contracts.Administration.CheckLists;

public class CheckListItemContract
{
    public string Name { get; set; }
}
