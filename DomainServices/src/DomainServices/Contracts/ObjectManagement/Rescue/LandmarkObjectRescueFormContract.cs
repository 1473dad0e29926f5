/*
 * Bundles the rescue data to edit with the care level choices offered on the rescue form.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement.Rescue;

public class LandmarkObjectRescueFormContract
{
    public LandmarkObjectRescueAddEditContract Data { get; set; }
    public List<EnumContract<LandmarkObjectRescueCareLevelEnum>> CareLevels { get; set; }
}
