/*
 * Pairs an object id with a target landmark object type id.
 */
namespace Contracts.ObjectManagement;

public class ReassignLandmarkObjectTypesContract
{
    public Guid Id { get; set; }
    public Guid LandmarkObjectTypeId { get; set; }
}
