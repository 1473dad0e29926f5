/*
 * Identifies a task's section and subsection, with an optional custom name and item number, as a
 * value that Distinct and hash-based sets can compare. Both equality and hashing look at the enum
 * values inside the EnumContract objects, not at the contract instances. Because every property
 * has a setter, changing one after the pair is in a hash set makes it unfindable there.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement.Tasks.Grid;

public class LandmarkObjectManagerTaskSectionSubSectionContract(
    EnumContract<LandmarkObjectManagerTaskSectionEnum> section,
    EnumContract<LandmarkObjectManagerTaskSubSectionEnum> subSection,
    string subSectionCustomName,
    int? subSectionItemNumber) : IEquatable<LandmarkObjectManagerTaskSectionSubSectionContract>
{
    public EnumContract<LandmarkObjectManagerTaskSectionEnum> Section { get; set; } = section;
    public EnumContract<LandmarkObjectManagerTaskSubSectionEnum> SubSection { get; set; } = subSection;
    public string SubSectionCustomName { get; set; } = subSectionCustomName;
    public int? SubSectionItemNumber { get; set; } = subSectionItemNumber;

    /// <summary>
    /// Two pairs are equal when section value, subsection value, custom name and item number all
    /// match. Names compare case-sensitively, and a null part matches only null.
    /// </summary>
    public bool Equals(LandmarkObjectManagerTaskSectionSubSectionContract other)
    {
        return Section?.Value == other.Section?.Value
               && SubSection?.Value == other.SubSection?.Value
               && SubSectionCustomName == other.SubSectionCustomName
               && SubSectionItemNumber == other.SubSectionItemNumber;
    }

    /// <summary>
    /// Combines the four part hashes with XOR, and each null part contributes 0. Pairs that Equals
    /// treats as equal therefore get the same hash. For example, a pair with only a section set
    /// hashes to that section value's hash.
    /// </summary>
    public override int GetHashCode()
    {
        var sectionHash = Section != null 
            ? Section.Value.GetHashCode() 
            : 0;
        var subSystemHash = SubSection != null 
            ? SubSection.Value.GetHashCode() 
            : 0;
        var subSystemCustomNameHash = SubSectionCustomName != null
            ? SubSectionCustomName.GetHashCode()
            : 0;
        var subSystemItemNumberHash = SubSectionItemNumber.HasValue
            ? SubSectionItemNumber.GetHashCode()
            : 0;
        
        return sectionHash ^ subSystemHash ^ subSystemCustomNameHash ^ subSystemItemNumberHash;
    }
}
