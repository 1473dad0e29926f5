/*
 * Shared settings for a batch of victims: the mission, an optional sector and the contamination
 * flags. Only MissionId carries TranslatedRequired, and the bool flags default to false.
 */
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Common;

public class AddMultipleVictimsBaseDataContract
{
    public Guid? Id { get; set; }

    public Guid? SectorId { get; set; }

    [TranslatedRequired]
    public Guid? MissionId { get; set; }

    public bool Burn { get; set; }

    public bool ChemicalContamination { get; set; }

    public bool ContaminationBio { get; set; }

    public bool ContaminationRadiation { get; set; }
}
