/*
 * Category import form that replaces the parent id with the parent's name.
 */
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainModel.Entitites;

namespace Contracts.Administration.ObjectManagement
{
    public class ObjectCategoryImportContract : ObjectCategoryContract
    {
        public string? ParentCategoryName { get; set; } = null!;

        public ObjectCategoryImportContract() : base()
        {
        }

        public ObjectCategoryImportContract(LandmarkObjectCategory entity) : base(entity)
        {
            // The parent is recorded by name, or null when entity.Parent is null. Any ParentId set
            // by the base constructor is then cleared.
            ParentCategoryName = entity.Parent?.Name;
            ParentId = null;
        }
    }
}
