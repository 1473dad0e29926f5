/*
 * Holds a snapshot of a mission resource's marker: its name, map position, rotation, staff counts
 * and symbol, linked to its MissionResource. ShallowCopy duplicates a snapshot. EqualsEntity
 * compares the marker-relevant fields, so an unchanged marker can be detected against another
 * snapshot, or against the live resource through MissionResource.EqualsEntity.
 */
using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;

[Table("MissionResourceMarkerHistory")]
public class MissionResourceMarkerHistory : SitedEntity, IMapVisibleEntity, IMapMarkerCustomizableEntity, ICloneableEntity, IEquatableEntity<MissionResourceMarkerHistory>
{

    public string? Name { get; set; }

    #region Map
    public bool IsVisibleOnMap { get; set; }

    public double? MapLongitude { get; set; }

    public double? MapLatitude { get; set; }

    public string? MapAddress { get; set; }

    public string? MapLinks { get; set; }

    public double MarkerRotationAngle { get; set; }
    #endregion


    #region Staff Count Fields  

    /// <summary>
    /// Counts are plain int, so a snapshot always holds a number, and a null count on
    /// MissionResource never equals one of these.
    /// </summary>
    public int ActualResourceLeaderCount { get; set; } //Ekip Lideri

    public int ActualGroupLeaderCount { get; set; } //Grup LIderi

    public int ActualStaffCount { get; set; } // Ekip Görevlileri

    public int ActualScbaCount { get; set; } // Maske 

    #endregion

    public string SymbolLabel { get; set; }
    public string SymbolBrush { get; set; }
    [JsonIgnore]
    public Guid? SymbolId { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Symbol? Symbol { get; set; }

    #region CopyPrepration
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public Guid MissionResourceId { get; set; }
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]

    public MissionResource MissionResource { get; set; }

    #endregion

    #region Clone
    /// <summary>
    /// MemberwiseClone copies every field. Reference members such as Symbol, MissionResource and
    /// the strings are shared with the original rather than duplicated, and MissionResourceId is
    /// copied unchanged.
    /// </summary>
    public ICloneableEntity ShallowCopy()
    {
        return (ICloneableEntity)this.MemberwiseClone();
    }
    #endregion


    /// <summary>
    /// Uses the same ten fields as MissionResource.EqualsEntity plus MissionResourceId, so
    /// snapshots of different resources never match. Map position and MapLinks are not compared.
    /// </summary>
    public bool EqualsEntity(MissionResourceMarkerHistory? other)
    {
        if (other == null) return false;

        return this.Name == other.Name &&
               this.IsVisibleOnMap == other.IsVisibleOnMap &&
               this.MarkerRotationAngle == other.MarkerRotationAngle &&
               this.ActualResourceLeaderCount == other.ActualResourceLeaderCount &&
               this.ActualGroupLeaderCount == other.ActualGroupLeaderCount &&
               this.ActualStaffCount == other.ActualStaffCount &&
               this.ActualScbaCount == other.ActualScbaCount &&
               this.SymbolLabel == other.SymbolLabel &&
               this.SymbolBrush == other.SymbolBrush &&
               this.SymbolId == other.SymbolId &&
               this.MissionResourceId == other.MissionResourceId;
    }
}
