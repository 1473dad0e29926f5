/*
 * One form field; ToFormFields sets Options to the field's description-to-value map and
 * RecommendationField to its name.
 */
namespace MiviZo.SymbolBuilder.Contracts;

public class SymbolDefinitionFormField
{
    public required string Name { get; set; }
    public required string RecommendationField { get; set; }
    public required Dictionary<string, string> Options { get; set; }
}
