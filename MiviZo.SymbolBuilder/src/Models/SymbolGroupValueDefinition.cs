/*
 * One row of group values; each GroupValue names a target field id, a description and a value,
 * which AddValues routes to the header field with that id.
 */
namespace MiviZo.SymbolBuilder.Models;

public class SymbolGroupValueDefinition
{
    public int CavId { get; set; }
    public string IsRetired { get; set; } = string.Empty;
    public string FieldGroup { get; set; } = string.Empty;
    public List<GroupValue> Values = new();

    public class GroupValue
    {
        public int FieldId { get; set; }
        public string Description { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }
}
