/*
 * Defines two shapes: an uploaded layer with name, MIME type and in-memory stream, and a tree node
 * for object categories with its parent id, order, type text and children.
 */
using Common.Enums.EntityEnums;
using Common.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement;

namespace DomainServices.Contracts.Administration.MapLayers;

public class UploadedLayerDto
{
    public string? Name { get; set; }
    public string? MimeType { get; set; }
    public MemoryStream? FileStream { get; set; }
}

public class ObjectCategoryTreeContract : IItemWithChildren<ObjectCategoryTreeContract>, IItemWithParent, IOrderedEntity
{
    public Guid Id { get; set; }
    public int Order { get; set; }
    public string Name { get; set; }
    public Guid? ParentId { get; set; }
    public string Type { get; set; }
    /// <summary>
    /// Unlike TypesAsCategory, which starts as an empty list, Children has no initializer and stays
    /// null until it is assigned.
    /// </summary>
    public List<ObjectCategoryTreeContract> Children { get; set; }
    /// <summary>
    /// Used when rendering category as type
    /// </summary>
    public List<ObjectCategoryTreeContract> TypesAsCategory { get; set; } = new();
    /// <summary>
    /// Used when rendering type as category
    /// </summary>
    public LandmarkObjectTypeFormInputContract? LandmarkObjectType { get; set; }
}
