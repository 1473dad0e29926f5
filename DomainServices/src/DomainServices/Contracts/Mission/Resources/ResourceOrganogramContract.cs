/*
 * Describes an organogram entry used to filter resources. Built from an OrganogramArea, it takes
 * the area id, a label joining abbreviation and name with ": ", and the Area filter type, and
 * leaves TranslationKey unset.
 */
using Common;

using DomainModel.Entitites;


using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceOrganogramContract {

    public Guid? Id { get; set; }
    public string Name { get; set; } = null!;
    public string? TranslationKey { get; set; }
    public ResourceOrganogramFilterTypeEnum FilterType { get; set; }

    public ResourceOrganogramContract() { }

    public ResourceOrganogramContract(OrganogramArea o) {
        Id = o.Id;
        Name = FormatCompoundText.Format(": ", false, o.Abbreviation, o.Name);
        FilterType = ResourceOrganogramFilterTypeEnum.Area;
    }
}
