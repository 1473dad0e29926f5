/*
 * Form description for one symbol type; Fields has the shape ToFormFields returns, and
 * Recommendations the shape of GetSymbolDefinitionForm's group values.
 */
namespace MiviZo.SymbolBuilder.Contracts;

public class SymbolDefinitionForm
{
    public required string Name { get; set; }
    public required List<SymbolDefinitionFormField> Fields { get; set; }
    public ESymbolType SymbolType { get; set; }
    public required List<Dictionary<string, string>> Recommendations { get; set; }
}
