/*
 * Landmark object type row: id, name, type id and optional category id.
 */
namespace Contracts.ObjectManagement;

public class GetLandmarkObjectTypesContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid LandmarkObjectTypeId { get; set; }
    public Guid? LandmarkObjectCategoryId { get; set; }
}
