/*
 * Victim input for editing, which differs from the base only in making Id required through the
 * translated validation attribute.
 */
using Common.Attributes.Validation;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Victims;

public class EditSingleVictimContract : VictimInputContract
{
    [TranslatedRequired]
    public override Guid? Id { get; set; }

    public EditSingleVictimContract()
    {
    }

    public EditSingleVictimContract(Victim victim) : base(victim)
    {
    }
}
