/*
 * Maps ward values onto a rescue ward entity: FillEntity writes the name, the three flags and the
 * four level capacities onto a given entity, and GetEntity applies the same mapping to a new one.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.ObjectManagement.Rescue
{
    public class LandmarkObjectRescueWardAddEditContract
    {
        public Guid? Id { get; set; }

        public string Name { get; set; }

        public bool IsICU { get; set; }

        public bool IsCPU { get; set; }

        public bool IsER { get; set; }

        public int CapacityFirstLevel { get; set; }

        public int CapacitySecondLevel { get; set; }

        public int CapacityThirdLevel { get; set; }

        public int CapacityInvolvedLevel { get; set; }

        /// <summary>
        /// Overwrites all listed values on each call, but sets the key only if the contract has an
        /// Id and the entity's Id is still Guid.Empty, so an existing entity's key is never
        /// replaced.
        /// </summary>
        public void FillEntity(LandmarkObjectRescueWard entity)
        {
            if (Id.HasValue && entity.Id == Guid.Empty)
            {
                entity.Id = Id.Value;
            }

            entity.Name = Name;
            entity.IsCPU = IsCPU;
            entity.IsER = IsER;
            entity.IsICU = IsICU;
            entity.CapacityFirstLevel = CapacityFirstLevel;
            entity.CapacitySecondLevel = CapacitySecondLevel;
            entity.CapacityThirdLevel = CapacityThirdLevel;
            entity.CapacityInvolvedLevel = CapacityInvolvedLevel;
        }

        public LandmarkObjectRescueWard GetEntity()
        {
            var entity = new LandmarkObjectRescueWard();
            this.FillEntity(entity);

            return entity;
        }
    }
}
