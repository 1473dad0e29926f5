/*
 * Stores one mission's weather setup as a soft-deletable record whose settings are held as a
 * single serialized JSON string.
 */
using DomainModel.Entitites;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table(nameof(SimulationWeather))]
public class SimulationWeather : SitedEntity, IDeletableEntity
{
    [TemplateIgnoreClone]
    public Guid? SourceSimulationWeatherIdValue { get; set; }
    // Reference to the Mission
    [TemplateIgnoreClone]
    public Guid MissionId { get; set; }
    [TemplateIgnoreClone]
    public Mission Mission { get; set; }

    /// <summary>
    /// The only property without TemplateIgnoreClone, so the settings string is the one value not
    /// marked for exclusion from template cloning.
    /// </summary>
    public string WeatherSettingsJson { get; set; }

    [TemplateIgnoreClone]
    public string ChangeRequest { get; set; }

    [TemplateIgnoreClone]
    public DateTime? DeleteDate { get; set; }
}
