/*
 * Links one Personnel to one MissionResource together with the function that person fills there,
 * and carries a list of EntityExtendedProperty values. ExtendedProperties starts as an empty list,
 * so it is non-null on new instances.
 */
using Common.Attributes;
using global::Entitites;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Common.Entities.Interfaces;
using Common.Enums;

namespace DomainModel.Entitites;

[Table("MissionResourcePersonnel")]
public class MissionResourcePersonnel : SitedEntity
{
    #region Common Fields

    public PersonnelFunctionEnum Function { get; set; }

    public Guid MissionResourceId { get; set; }
    [JsonIgnore]
    public MissionResource? MissionResource { get; set; }

    public Guid PersonnelId { get; set; }
    [JsonIgnore]
    public Personnel? Personnel { get; set; }

    #endregion
    public IList<EntityExtendedProperty> ExtendedProperties { get; set; } = new List<EntityExtendedProperty>();
}
