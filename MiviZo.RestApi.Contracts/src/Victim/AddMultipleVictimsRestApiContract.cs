/*
 * Bulk victim request: one sector, one set of burn and contamination flags and one timestamp
 * shared by every group in VictimsTriageData, each group giving a triage category, an optional
 * gender/age class and a count.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Victim;

public class AddMultipleVictimsRestApiContract
{
    public Guid? SectorId { get; set; }

    public bool IsBurn { get; set; }
    public bool IsContaminationChemical { get; set; }
    public bool IsContaminationBiological { get; set; }
    public bool IsContaminationRadiation { get; set; }
    public DateTime? ExternalTimestamp { get; set; }

    /// <summary>
    /// Required rejects a null list, but an empty list passes.
    /// </summary>
    [Required]
    public List<AddMultipleVictimsTriageDataRestApiContract> VictimsTriageData { get; set; }
}

public class AddMultipleVictimsTriageDataRestApiContract
{
    [EnumValidator]
    public VictimGenderAgeEnum? GenderAgeEnum { get; set; }

    [Required]
    [EnumValidator]
    public VictimTriageEnum TriageEnum { get; set; }

    [Required]
    public int Count { get; set; }
}
