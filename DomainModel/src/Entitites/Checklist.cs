namespace DomainModel.Entitites;

using global::Common;
using DomainModel.Common.Entities.Abstractions;
using Enums;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// Represents a checklist.
/// </summary>
/// <seealso cref="SitedEntity" />
[Table("Checklist")]
public class CheckList : SitedEntity
{
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Gets or sets the description of the checklist.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Gets or sets the checklist keyword which is used to select the correct checklist for handling missions.
    /// </summary>
    public string? MissionKeyword { get; set; }

    /// <summary>
    /// Gets or sets the checklist items of subtitle names.
    /// Items are delimited by semicolons: e. g. "TOP 60 Fahrzeugsuche;Techn. Rettung: Handkreissäge".
    /// </summary>
    public string? Items { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the checklist is defined for mission specific cases only.
    /// Controls the visibility for checklist in mission Details vs Missions menu.
    /// </summary>
    public bool IsMissionOnly { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the checklist should be automatically added when 
    /// the mission contains the keyword of the missions.
    /// </summary>
    public bool AddOnMissionKeywordMatch { get; set; }

    /// <summary>
    /// Gets or sets the roles of the checklist.
    /// </summary>
    [JsonIgnore]
    public List<Role>? Roles { get; set; }

    /// <summary>
    /// Gets or sets the department stations of the checklist.
    /// </summary>
    [JsonIgnore]
    public List<DepartmentStation>? DepartmentStations { get; set; }
}
