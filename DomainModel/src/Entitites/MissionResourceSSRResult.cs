/*
 * Stores one detection result: a time, optional coordinates, map visibility and a PersonIndex,
 * linked both to a MissionResource and to the MissionResourceSSRData it belongs to. Latitude and
 * Longitude are nullable, so a result can exist without a position.
 */
using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;

[Table("MissionResourceSSRResult")]
public class MissionResourceSSRResult : SitedEntity
{
    public Guid MissionResourceId { get; set; }

    public MissionResource MissionResource { get; set; }

    public DateTime DetectionDateTime { get; set; }

    public double? Latitude { get; set; }

    public double? Longitude { get; set; }

    public bool IsVisibleOnMap { get; set; }

    public int PersonIndex { get; set; }

    [ForeignKey(nameof(MissionResourceSSRData))]
    public Guid MissionResourceSSRDataId { get; set; }

    public MissionResourceSSRData MissionResourceSSRData { get; set; }
}
