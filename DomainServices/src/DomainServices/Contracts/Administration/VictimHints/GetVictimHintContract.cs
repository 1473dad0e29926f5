using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.VictimHints;

/// <summary>
/// Kontrakt pro získání všech položek napovídajících se zobrazuje ve všech polích na nemocnici a obecném senráži.
/// </summary>
public class GetVictimHintContract
{
    /// <summary>
    /// ID položky pro napovídači pole
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Text napovídací položky
    /// </summary>
    public string Text { get; set; } = null!;

    /// <summary>
    /// Overloads accept either a diagnosis hint or an observation hint and copy the same two fields
    /// from each.
    /// </summary>
    public GetVictimHintContract(VictimDiagnoseHint victimDiagnoseHint)
    {
        this.Id = victimDiagnoseHint.Id;
        this.Text = victimDiagnoseHint.Text;
    }

    public GetVictimHintContract(VictimObservationHint victimObservationHint)
    {
        this.Id = victimObservationHint.Id;
        this.Text = victimObservationHint.Text;
    }
}
