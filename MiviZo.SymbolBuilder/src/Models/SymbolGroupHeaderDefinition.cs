/*
 * Describes one symbol group's header as fields, each mapping value descriptions to values with an
 * optional default. AddValues fills fields from a SymbolGroupValueDefinition, ToFormFields exposes
 * them to the form, and Validate completes a definition's feature data from the defaults. Both
 * ToFormFields and Validate mutate shared state: they sort Fields or cache defaults.
 */
using MiviZo.SymbolBuilder.Contracts;
using MiviZo.SymbolBuilder.Entities;

namespace MiviZo.SymbolBuilder.Models;

public class SymbolGroupHeaderDefinition
{
    /// <summary>
    /// A value with this description also becomes the field's default.
    /// </summary>
    private const string DefaultFieldValueDesc = "Entfällt";

    public string Name { get; set; } = string.Empty;
    public string IsRestrictive { get; set; } = string.Empty;

    public List<SymbolGroupHeaderField> Fields = new();

    public void AddValues(SymbolGroupValueDefinition vc)
    {
        foreach (var value in vc.Values)
        {
            AddValueToField(value.FieldId, value.Description, value.Value);
        }
    }

    public void AddValueToField(int fieldId, string description, string value)
    {
        // Values for an unknown field id are dropped silently.
        var field = Fields.Find(f => f.FieldId == fieldId);
        if (field is null) return;
        if (!field.Values.TryGetValue(description, out var currentValue) && !string.IsNullOrEmpty(currentValue)) return;
        if (description == DefaultFieldValueDesc) field.DefaultValue = value;
        // The indexer write means a repeated description replaces the earlier value for that
        // field.
        field.Values[description] = value;
    }

    public string? DescToValue(string fieldName, string value)
    {
        var field = Fields.Find(f => f.Name == fieldName);
        // Null for an unknown field, but a known field without that description throws
        // KeyNotFoundException.
        return field is not null ? field.Values[value] : null;
    }

    public override string ToString() => $"{Name};{IsRestrictive};{string.Join(";", Fields)}";

    public List<SymbolDefinitionFormField> ToFormFields()
    {
        // Sorts Fields in place by FieldId; Options below shares each field's Values dictionary
        // rather than a copy.
        Fields.Sort((a, b) => a.FieldId.CompareTo(b.FieldId));
        var ret = new List<SymbolDefinitionFormField>();
        foreach (var field in Fields)
        {
            var newField = new SymbolDefinitionFormField()
            {
                Name = field.Name,
                Options = field.Values,
                RecommendationField = field.Name
            };
            ret.Add(newField);
        }
        return ret;
    }

    public Dictionary<string, string>? GetFieldValues(int fieldId)
    {
        // Returns the live dictionary, or null when no field has that id.
        var field = Fields.Find(f => f.FieldId == fieldId);
        return field?.Values;
    }

    public void Validate(SymbolDefinition symbolDefinition)
    {
        foreach (var field in Fields)
        {
            if (symbolDefinition.FeatureData.TryGetValue(field.Name, out var value) &&
                !string.IsNullOrEmpty(value)) continue;
            // With no default, the first enumerated value is cached as the default: Values {A:1,
            // B:2} with missing data gives 1, and empty Values yield a null entry.
            if (string.IsNullOrEmpty(field.DefaultValue))
            {
                field.DefaultValue = field.Values.FirstOrDefault().Value;
            }
            symbolDefinition.FeatureData[field.Name] = field.DefaultValue;
        }
    }

    public class SymbolGroupHeaderField
    {
        public required int FieldId { get; set; }
        public required string Name { get; set; }
        public Dictionary<string, string> Values = new();

        public string DefaultValue { get; set; } = string.Empty;

        public override string ToString() => $"{FieldId}>{Name}";
    }
}
