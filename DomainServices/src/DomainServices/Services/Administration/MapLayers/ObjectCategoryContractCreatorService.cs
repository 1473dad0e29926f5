/*
 * Turns a landmark object category into a tree node of Type "Category" whose TypesAsCategory holds
 * one node of Type "Type" per object type in that category. Each type node also carries a
 * form-input contract built from the same entity. The tree builder service in this namespace takes
 * this creator through its constructor.
 */
using DomainServices.Contracts.Administration.MapLayers;
using DomainModel.Entitites;
using Interfaces.CommonServices;

namespace DomainServices.Services.Administration.MapLayers
{
    public class ObjectCategoryContractCreatorService : IObjectCreatorService<LandmarkObjectCategory, ObjectCategoryTreeContract>
    {
        public ObjectCategoryTreeContract Create(LandmarkObjectCategory from)
        {
            var contract = new ObjectCategoryTreeContract
            {
                Id = from.Id,
                ParentId = from.ParentId,
                Type = "Category",
                Name = from.Name,
                Order = from.Order,
                TypesAsCategory = GetTypesAsCategory(from.LandmarkObjectTypes),
            };
            return contract;
        }

        private List<ObjectCategoryTreeContract> GetTypesAsCategory(List<LandmarkObjectType> entities)
        {
            var forRet = new List<ObjectCategoryTreeContract>();
            // Needs a non-null LandmarkObjectTypes list; an empty list gives an empty
            // TypesAsCategory.
            foreach (var entity in entities)
            {
                ObjectCategoryTreeContract objectForRet = new ObjectCategoryTreeContract();
                objectForRet.Type = "Type";
                objectForRet.Id = entity.Id;
                objectForRet.Name = entity.Name;
                // Type nodes point at their category through CategoryId and get an empty Children
                // list, so they are leaves.
                objectForRet.ParentId = entity.CategoryId;
                objectForRet.LandmarkObjectType = GenerateLandmarkObjectTypeContract(entity);
                objectForRet.Children = new List<ObjectCategoryTreeContract>();
                forRet.Add(objectForRet);
            }

            return forRet;
        }

        private static DomainServices.Contracts.Administration.ObjectManagement.LandmarkObjectTypeFormInputContract
            GenerateLandmarkObjectTypeContract(LandmarkObjectType entity)
        {
            var objectTypeContract = new
                DomainServices.Contracts.Administration.ObjectManagement.LandmarkObjectTypeFormInputContract
            {
                Id = entity.Id,
                Name = entity.Name,
                SymbolId = entity.SymbolId,
                SystemType = entity.SystemType,
                CategoryId = entity.CategoryId,
                DeleteDate = entity.DeleteDate,
                ExternalId = entity.ExternalId,
                IsPredefined = entity.SkipInitialSynchronization
            };
            return objectTypeContract;
        }
    }
}
