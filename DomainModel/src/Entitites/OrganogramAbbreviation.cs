/*
 * Predefined lookup entry stored in the OrganogramAreaPredefinedData table rather than one named
 * after the class; it holds the same contact, radio and symbol fields that OrganogramArea carries,
 * so an area can be filled from it.
 */
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table("OrganogramAreaPredefinedData")]
public class OrganogramAbbreviation :DictionaryItem
{

    public string Abbreviation { get; set; }
    /// <summary>
    /// Stored as a plain int, unlike the nullable enum Type on OrganogramArea.
    /// </summary>
    public int OrganogramAbbreviationType { get; set; }
    public string RadioCall { get; set; }
    public string StagingLeadingChannel { get; set; }
    public string SectorLeadingChannel { get; set; }

    public string PhoneNumber { get; set; }
    public string Fax { get; set; }
    public string Email { get; set; }
    public string Information { get; set; }
    public string MobilePhoneNumber { get; set; }
    public string SymbolLabel { get; set; }

    /// <summary>
    /// All three links are optional; each key names its navigation explicitly and both sides are
    /// left out of JSON.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(Symbol))]
    public Guid? SymbolId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public Symbol Symbol { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(RadioChannel))]
    public Guid? RadioChannelId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public RadioChannel RadioChannel { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    [ForeignKey(nameof(DepartmentStation))]
    public Guid? DepartmentStationId { get; set; }
    [Newtonsoft.Json.JsonIgnore]
    public DepartmentStation DepartmentStation { get; set; }
}
