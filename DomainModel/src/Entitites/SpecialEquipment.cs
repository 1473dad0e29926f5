namespace DomainModel.Entitites;

using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Messages;
using global::Entitites;

/// <summary>
/// This entity is a copy of the Conditions of Use.
/// </summary>
[AdministrativeEntitySync]
public class SpecialEquipment : SitedEntity
{
    /// <summary>
    /// External identifier of the special equipment.
    /// </summary>
    public string? ExternalId { get; set; }

    /// <summary>
    /// Special Equipment.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Unit of measure.
    /// The QDL-2/FE-6000 FDISK message specifies whether the conditions of use by the personnel or the vehicle are to be displayed in a measurable manner.
    /// </summary>
    public string? UnitOfMeasure { get; set; }

    /// <summary>
    /// Additional information.
    /// The QDL-2/FE-6000 FDISK message allows you to load texts for the Alarm and Orders system (ELO).
    /// </summary>
    public string? AdditionalInfo { get; set; }

    /// <summary>
    /// Gets or sets mission equipments.
    /// </summary>
    public List<MissionEquipment> MissionEquipment { get; set; } = new();

    /// <summary>
    /// Gets or sets the landmark object equipment.
    /// </summary>
    public List<LandmarkObjectEquipment> LandmarkObjectEquipment { get; set; } = new();
}
