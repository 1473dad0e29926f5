/*
 * Specializes the shared TreeBuilderService for object categories, passing in the injected creator
 * that turns each category into a tree node.
 */
using DomainServices.Contracts.Administration.MapLayers;
using DomainModel.Entitites;
using Interfaces.CommonServices;
using Services.CommonServices;

namespace DomainServices.Services.Administration.MapLayers
{
    public class ObjectCategoryContractTreeBuilderService : TreeBuilderService<LandmarkObjectCategory,ObjectCategoryTreeContract>
    {
        public ObjectCategoryContractTreeBuilderService(IObjectCreatorService<LandmarkObjectCategory, ObjectCategoryTreeContract> objectCreatorService) : base(objectCreatorService)
        {
        }
    }
}
