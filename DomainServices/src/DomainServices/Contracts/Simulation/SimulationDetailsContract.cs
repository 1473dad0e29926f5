/*
 * Form data for simulation details: keyword, texts, start and length, a maximum time per service,
 * district, map location and mission type. Every value is nullable, so a form that is only partly
 * filled still binds.
 */
using System;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class SimulationDetailsContract
{
    /// <summary>
    /// Keyword, StartDateTime, Days and Hours carry TranslatedRequired, and the remaining fields
    /// have no validation attribute.
    /// </summary>
    [TranslatedRequired]
    public string? Keyword { get; set; }
    public string? Definition { get; set; }
    public string? AlarmDetail { get; set; }
    public string? Description { get; set; }
    [TranslatedRequired]
    public DateTime? StartDateTime { get; set; }
    [TranslatedRequired]
    public int? Days { get; set; }
    [TranslatedRequired]
    public int? Hours { get; set; }
    public int? MaxTimeFire { get; set; }
    public int? MaxTimeUsar { get; set; }
    public int? MaxTimeEMS { get; set; }
    public int? MaxTimePolice { get; set; }
    public int? MaxTimeArmy { get; set; }
    public int? MaxTimeOther { get; set; }
    public Guid? DistrictId { get; set; }
    public string? MapAddress { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public ElsMissionTypeEnum? ElsMissionType { get; set; }
}
