/*
 * Text task that belongs to exactly one organization area through a non-nullable key, with the
 * area link hidden from JSON and cloning.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(EnforcementTask))]
public class EnforcementTask : SitedEntity
{
    public string Text { get; set; }

    /// <summary>
    /// Both the key and its navigation are skipped by JSON and by template and takeover cloning.
    /// </summary>
    [JsonIgnore]
    [TemplateIgnoreClone]
    [TakeoverIgnoreClone]	
    public Guid OrganogramAreaId { get; set; }

    [JsonIgnore]
    [TemplateIgnoreClone]
	[TakeoverIgnoreClone]	
	public OrganogramArea OrganogramArea { get; set; }

}
