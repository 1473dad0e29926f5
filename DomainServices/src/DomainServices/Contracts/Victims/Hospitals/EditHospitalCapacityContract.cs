/*
 * Carries a capacity edit for one building in one mission: both ids must be present to pass
 * validation, while each of the four summed capacity levels may stay null.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Victims.Hospitals;

public class EditHospitalCapacityContract
{
    [TranslatedRequired]
    public Guid? BuildingId { get; set; }
    [TranslatedRequired]
    public Guid? MissionId { get; set; }
    public int? SumCapacityFirstLevel { get; set; }
    public int? SumCapacitySecondLevel { get; set; }
    public int? SumCapacityThirdLevel { get; set; }
    public int? SumCapacityInvolvedLevel { get; set; }
}
