/*
 * Plain contract carrying an entity's Guid id and name, with no behavior.
 */
namespace DomainServices.Contracts.Common;

public class BaseEntityContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
