/*
 * Row that pairs a template mission, reachable through the MissionTemplate navigation, with
 * another mission id and an optional parent id.
 */
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(OrganogramTemplateMission))]
public class OrganogramTemplateMission : SitedEntity
{
    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(MissionTemplate))]
    [Required]
    public Guid MissionTemplateId { get; set; }
    /// <summary>
    /// Required but declared without a navigation or ForeignKey attribute, unlike MissionTemplateId
    /// above.
    /// </summary>
    [Required]
    public Guid MissionId { get; set; }
    public Guid? ParentId { get; set; }
    public Mission MissionTemplate { get; set; }
}
