/*
 * Wraps the item list so it serializes as an object, and a null list becomes an empty one.
 */
namespace DomainServices.Contracts.Administration.CheckLists;

public class CheckListItemsJsonContract
{
    public List<CheckListItemContract> Items { get; set; }

    public CheckListItemsJsonContract(List<CheckListItemContract> items)
    {
        Items = items ?? new List<CheckListItemContract>();
    }
}
