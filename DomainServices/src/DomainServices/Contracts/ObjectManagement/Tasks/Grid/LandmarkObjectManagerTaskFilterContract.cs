/*
 * Builds the values a task filter can offer. It takes the given section pairs, senders and
 * recipients and adds the status and tab lists produced by EnumHelper. Each input list is cleaned
 * up and stored as a new list.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement.Tasks.Grid;

public class LandmarkObjectManagerTaskFilterContract : LandmarkObjectManagerTaskBaseFilterContract
{
    public LandmarkObjectManagerTaskFilterContract(
        IEnumerable<LandmarkObjectManagerTaskSectionSubSectionContract> sectionsSubSections,
        IEnumerable<string> senders,
        IEnumerable<string> recipients)
    {
        // Distinct uses the pair's IEquatable equality and hash. The result is then sorted by
        // section value and then subsection value, and pairs with a null section sort first.
        SectionsSubSections = sectionsSubSections
            .Distinct()
            .OrderBy(x => x.Section?.Value)
            .ThenBy(x => x.SubSection?.Value)
            .ToList();
        Statuses = EnumHelper.GetEnumImageContractList<LandmarkObjectManagerTaskStatusEnum>();
        Tabs = EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskTabEnum>();
        // Drops null and empty names. Duplicates are removed with case-sensitive comparison, and
        // the order of first occurrence is kept.
        Senders = senders
            .Where(x => !string.IsNullOrEmpty(x))
            .Distinct()
            .ToList();
        Recipients = recipients
            .Where(x => !string.IsNullOrEmpty(x))
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Hides the base Statuses with image contracts. The constructor fills this property only, so
    /// code reading Statuses through a base-typed reference sees the base property instead.
    /// </summary>
    public new List<EnumImageContract<LandmarkObjectManagerTaskStatusEnum>> Statuses { get; set; }
}
