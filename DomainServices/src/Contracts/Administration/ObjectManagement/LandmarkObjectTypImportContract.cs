/*
 * Import form of a landmark object type that names its category instead of giving its id.
 */
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainModel.Entitites;

namespace Contracts.Administration.ObjectManagement
{
    public class LandmarkObjectTypImportContract : LandmarkObjectTypeFormInputContract
    {
        public string? ParentCategoryName { get; set; } = null!;

        public LandmarkObjectTypImportContract() : base()
        {
        }

        public LandmarkObjectTypImportContract(LandmarkObjectType landmarkObjectType) : base(landmarkObjectType)
        {
            // Any CategoryId set by the base constructor is discarded. ParentCategoryName takes
            // the category's name, or null when Category is null.
            CategoryId = null;
            ParentCategoryName = landmarkObjectType.Category?.Name;
        }
    }
}
