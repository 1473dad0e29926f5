/*
 * Persisted symbol definition whose feature data is a string-to-string map stored as a jsonb
 * column. GetTextString, ToFeature and ToString all read that map; a non-null DeleteDate is what
 * the contract reports as deactivated.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Nodes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;

namespace MiviZo.SymbolBuilder.Entities;

public class SymbolDefinition : SitedEntity, IDeletableEntity
{
    [Required]
    [MaxLength(250)]
    public string Name { get; set; } = string.Empty;

    [Column(TypeName = "jsonb")]
    public Dictionary<string, string> FeatureData = [];

    [MaxLength(512)]
    public string? FeatureKey { get; set; }

    public DateTime DateLastGenerated { get; set; }

    public ESymbolType SymbolType { get; set; }

    public SymbolCategoryEnum? ECategory { get; set; }

    public PredefinedSymbolEnum? EPredefinedSymbol { get; set; }

    public Guid? SymbolId { get; set; }

    /// <summary>
    /// Returns null when the key is absent.
    /// </summary>
    public string? GetTextString(string itemKey) => FeatureData.GetValueOrDefault(itemKey);

    /// <summary>
    /// Copies each pair into a new object-valued dictionary, so callers can change the result
    /// without touching FeatureData.
    /// </summary>
    public Dictionary<string, object> ToFeature()
    {
        var ret = new Dictionary<string, object>();
        foreach (var kvp in FeatureData)
        {
            if (!ret.TryAdd(kvp.Key, kvp.Value))
            {
                ret[kvp.Key] = kvp.Value;
            }
        }
        return ret;
    }

    public override string ToString()
    {
        // Feature data keys go in first; a key named Name, SymbolType or FeatureKey makes the
        // later Add throw, since JsonObject rejects duplicate keys.
        var obj = new JsonObject();
        foreach (var kvp in FeatureData)
        {
            obj.Add(kvp.Key, kvp.Value);
        }
        obj.Add("Name", Name);
        obj.Add("SymbolType", SymbolType.ToString("F"));
        obj.Add("FeatureKey", FeatureKey);
        return obj.ToString();
    }

    public DateTime? DeleteDate { get; set; }
}
