/*
 * Holds rescue counts for sitting, wheelchair and lying cases plus an optional care level. The
 * constructor fills CareLevels from EnumHelper, so every new instance carries the list of care
 * level options.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using System.Collections.Generic;

namespace DomainServices.Dto.ObjectManagement.History;

public class LandmarkObjectRescueDto
{
    public int Sitting { get; set; }
    public int Wheelchair { get; set; }
    public int Lying { get; set; }
    /// <summary>
    /// Null when no care level is set.
    /// </summary>
    public LandmarkObjectRescueCareLevelEnum? CareLevel { get; set; }
    public List<EnumContract<LandmarkObjectRescueCareLevelEnum>> CareLevels { get; set; }

    public LandmarkObjectRescueDto()
    {
        CareLevels = EnumHelper.GetEnumContractList<LandmarkObjectRescueCareLevelEnum>();
    }
}
