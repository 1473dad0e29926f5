/*
 * Declares the service for object categories, which are arranged as a tree. It reads the tree,
 * reorders nodes, moves a category under another parent, and deletes categories together with
 * their types.
 */
using Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.ObjectManagement;

public interface IObjectCategoryService : ISynchronizedAdministrativeEntityService<ObjectCategoryContract, ObjectCategoryContract, ListIdsContract>,
    IAddableEntityService<ObjectCategoryContract>,
    IEditableEntityService<ObjectCategoryContract>, IExportableEntityService<ObjectCategoryImportContract>, IUniqueEntityService
{
    Task<List<ObjectCategoryTreeContract>> GetCategoryTree();
    /// <summary>
    /// Both placement changes return a dedicated result and accept an optional modification
    /// timestamp.
    /// </summary>
    Task<ObjectCategoryPlacementChangeResult> ChangeOrder(
        TreeNodeOrderChangeContract contract,
        DateTime? dateModified = null
    );
    /// <summary>
    /// newOrder defaults to 0 when a caller gives no position.
    /// </summary>
    Task<ObjectCategoryPlacementChangeResult> ChangeParent(
        ObjectCategoryParentChangeContract contract,
        int newOrder = 0,
        DateTime? dateModified = null
    );
    /// <summary>
    /// The id is optional, so a name check can run with or without one.
    /// </summary>
    Task<bool> DoesLandmarkObjectCategoryExist(string name, Guid? id = null);

    Task<OperationResultContract> DeleteCategoriesAndTypes(
        ListIdsContract deleteContract,
        DateTime? dateDeleted = null
    );
}
