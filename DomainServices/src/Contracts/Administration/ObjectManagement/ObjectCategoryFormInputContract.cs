/*
 * Moves object category form data to and from LandmarkObjectCategory, including its parent link,
 * child categories and linked landmark object types. FillFromEntity reads every field, and
 * GetEntity writes every field except Id back.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using System;
using System.Collections.Generic;

namespace Contracts.Administration.ObjectManagement
{
    public class ObjectCategoryFormInputContract : IFormInputContract, IConvertableToEntity<LandmarkObjectCategory>, IFillableFromEntity<LandmarkObjectCategory>
    {
        /// <summary>
        /// Starts as an empty list, which GetEntity treats as leaving the entity's types unchanged.
        /// </summary>
        public List<DomainModel.Entitites.LandmarkObjectType> LandmarkObjectTypes { get; set; } = [];
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public Guid? ParentId { get; set; }
        public int Order { get; set; }
        public LandmarkObjectCategory? Parent { get; set; }
        public IList<LandmarkObjectCategory> Children { get; set; }

        public ObjectCategoryFormInputContract()
        {
        }

        public ObjectCategoryFormInputContract(LandmarkObjectCategory entity)
        {
            FillFromEntity(entity);
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id.GetValueOrDefault(), new List<string>() { Name });
        }

        /// <summary>
        /// A null entity creates a new category. Id is never written. Parent and ParentId are
        /// copied as given, with no check that they agree. A null Children value or an empty
        /// LandmarkObjectTypes list keeps the entity's existing collection.
        /// </summary>
        public LandmarkObjectCategory GetEntity(LandmarkObjectCategory? entity = null)
        {
            entity ??= new LandmarkObjectCategory();

            entity.Name = Name;
            entity.ParentId = ParentId;
            entity.Order = Order;
            entity.Parent = Parent;
            entity.Children = Children ?? entity.Children;
            // The conditional binds looser than ??, so a non-empty contract list wins. Otherwise
            // the entity's list is kept, and the contract's own list is assigned only when the
            // entity's list is null. For example, with 0 contract items and 3 entity items, the
            // entity keeps its 3; with 0 contract items and a null entity list, the empty list is
            // set.
            entity.LandmarkObjectTypes = LandmarkObjectTypes is { Count: > 0 } ? LandmarkObjectTypes : entity.LandmarkObjectTypes ?? LandmarkObjectTypes;
            return entity;
        }

        /// <summary>
        /// Parent and both collections are taken as the entity's properties return them and are not
        /// rebuilt.
        /// </summary>
        public void FillFromEntity(LandmarkObjectCategory entity)
        {
            Id = entity.Id;
            Name = entity.Name;
            ParentId = entity.ParentId;
            Order = entity.Order;
            Parent = entity.Parent;
            Children = entity.Children;
            LandmarkObjectTypes = entity.LandmarkObjectTypes;
        }
    }
}
