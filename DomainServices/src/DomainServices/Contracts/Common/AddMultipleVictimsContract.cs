/*
 * Collects per-group triage counts for adding many victims at once, together with the shared
 * BaseData and the result fields inherited from OperationResultContract. Each gender/age group
 * owns one AddMultipleVictimsTriageDataContract. SetTriageCount routes a count first to the right
 * group and then to the right triage field. The constructor creates every group, so callers can
 * set counts without null checks.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Common;

public class AddMultipleVictimsContract : OperationResultContract
{
    public AddMultipleVictimsBaseDataContract BaseData { get; set; } = null!;

    public AddMultipleVictimsTriageDataContract UknownGenderAge { get; set; }

    public AddMultipleVictimsTriageDataContract AdultMale { get; set; }
    public AddMultipleVictimsTriageDataContract AdultFemale { get; set; }
    public AddMultipleVictimsTriageDataContract Senior { get; set; }

    public AddMultipleVictimsTriageDataContract Infant { get; set; }
    public AddMultipleVictimsTriageDataContract ChildMale { get; set; }
    public AddMultipleVictimsTriageDataContract ChildFemale { get; set; }

    /// <summary>
    /// All eight sub-contracts are created up front, so a group that never receives a count still
    /// reads as all zeros.
    /// </summary>
    public AddMultipleVictimsContract()
    {
        this.BaseData = new AddMultipleVictimsBaseDataContract();
        this.AdultFemale = new AddMultipleVictimsTriageDataContract();
        this.AdultMale = new AddMultipleVictimsTriageDataContract();
        this.ChildFemale = new AddMultipleVictimsTriageDataContract();
        this.ChildMale = new AddMultipleVictimsTriageDataContract();
        this.Infant = new AddMultipleVictimsTriageDataContract();
        this.Senior = new AddMultipleVictimsTriageDataContract();
        this.UknownGenderAge = new AddMultipleVictimsTriageDataContract();
    }

    /// <summary>
    /// A null group, or any group not listed, falls to UknownGenderAge. The count replaces the
    /// earlier value rather than adding to it; for example, SetTriageCount(Second, ChildMale, 3)
    /// sets ChildMale.TC2 to 3. An unsupported triage value makes the group contract throw
    /// ArgumentException.
    /// </summary>
    public void SetTriageCount(VictimTriageEnum triageEnum, VictimGenderAgeEnum? victimGenderAgeEnum, int count)
    {
        switch (victimGenderAgeEnum)
        {
            case VictimGenderAgeEnum.AdultMale:
                AdultMale?.SetTriageCount(triageEnum, count);
                return;
            case VictimGenderAgeEnum.AdultFemale:
                AdultFemale?.SetTriageCount(triageEnum, count);
                return;
            case VictimGenderAgeEnum.Senior:
                Senior?.SetTriageCount(triageEnum, count);
                return;
            case VictimGenderAgeEnum.Infant:
                Infant?.SetTriageCount(triageEnum, count);
                return;
            case VictimGenderAgeEnum.ChildMale:
                ChildMale?.SetTriageCount(triageEnum, count);
                return;
            case VictimGenderAgeEnum.ChildFemale:
                ChildFemale?.SetTriageCount(triageEnum, count);
                return;
            default:
                this.UknownGenderAge?.SetTriageCount(triageEnum, count);
                return;
        }
    }
}
