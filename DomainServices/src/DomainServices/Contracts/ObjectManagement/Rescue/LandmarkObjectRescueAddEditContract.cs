/*
 * Carries the editable rescue data of a landmark object: seat counts, care level, temporary
 * capacity changes and wards. FillEntity copies the scalar values onto an existing
 * LandmarkObjectRescue. GetEntity builds a new one through the same method. Neither method copies
 * Wards or LandmarkObjectId.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.ObjectManagement.Rescue;

public class LandmarkObjectRescueAddEditContract
{
    public Guid LandmarkObjectId { get; set; }
    public Guid? Id { get; set; }

    public int TemporaryCapacityChangeFirstLevel { get; set; }
    public int TemporaryCapacityChangeSecondLevel { get; set; }
    public int TemporaryCapacityChangeThirdLevel { get; set; }
    public int TemporaryCapacityChangeInvolvedLevel { get; set; }
    
    public int Sitting { get; set; }
    public int Lying { get; set; }
    public int Wheelchair { get; set; }
    public LandmarkObjectRescueCareLevelEnum? CareLevel { get; set; }
    
    public List<LandmarkObjectRescueWardAddEditContract> Wards { get; set; }

    public void FillEntity(LandmarkObjectRescue entity)
    {
        // The contract's Id is applied only to an entity that has no key yet, so an existing
        // entity keeps its own id. For example, a fresh entity with Id given takes that Id. An
        // entity already holding a key ignores it.
        if (Id != null && entity.Id == Guid.Empty)
        {
            entity.Id = Id.Value;
        }
        
        entity.CareLevel = CareLevel;
        entity.Lying = Lying;
        entity.Sitting = Sitting;
        entity.Lying = Lying;
        entity.Wheelchair = Wheelchair;
        
        entity.TemporaryCapacityChangeFirstLevel = TemporaryCapacityChangeFirstLevel;
        entity.TemporaryCapacityChangeSecondLevel = TemporaryCapacityChangeSecondLevel;
        entity.TemporaryCapacityChangeThirdLevel = TemporaryCapacityChangeThirdLevel;
        entity.TemporaryCapacityChangeInvolvedLevel = TemporaryCapacityChangeInvolvedLevel;
    }

    /// <summary>
    /// A new entity starts with an empty Guid, so a supplied Id becomes its key through FillEntity.
    /// </summary>
    public LandmarkObjectRescue GetEntity()
    {
        var entity = new LandmarkObjectRescue();
        FillEntity(entity);
        return entity;
    }
}
