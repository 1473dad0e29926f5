/*
 * Describes a message subtype by its id, its name and the id of its parent type.
 */
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Messages;

public class MessageSubTypeContract
{
    public Guid Id { get; set; }
    public Guid ParentTypeId { get; set; }
    public string Name { get; set; }
}
