/*
 * Holds search details for a mission resource (person count, ages, clothing colours, time,
 * weather, person status and whether the search has started) plus the results recorded against it.
 */
using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;

[Table("MissionResourceSSRData")]
public class MissionResourceSSRData : SitedEntity
{
    public Guid MissionResourceId { get; set; }

    public int PersonCount { get; set; }

    public string PersonAges { get; set; }

    public string ClothingColors { get; set; } // Aranan kişinin kıyafet renkleri

    public DateTime DayTime { get; set; }

    public SSRWeatherEnum Weather { get; set; }

    public string PersonStatus { get; set; } // Kişinin Durumu

    public bool IsSearchStarted { get; set; }

    /// <summary>
    /// ForeignKey on this navigation names MissionResourceId as its key column.
    /// </summary>
    [ForeignKey(nameof(MissionResourceId))]
    public MissionResource MissionResource { get; set; }

    /// <summary>
    /// Not initialized, so Results is null on a new instance until it is set or loaded.
    /// </summary>
    public ICollection<MissionResourceSSRResult> Results { get; set; }
}
