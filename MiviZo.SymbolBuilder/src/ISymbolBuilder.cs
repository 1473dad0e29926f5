/*
 * Builds symbols: evaluates a definition to a string, returns a type's form header and group value
 * rows, and renders a nullable preview per feature key.
 */
using MiviZo.SymbolBuilder.Entities;
using MiviZo.SymbolBuilder.Models;

namespace MiviZo.SymbolBuilder;

public interface ISymbolBuilder
{
    Task<string> EvaluateSymbol(SymbolDefinition symbolDefinition);

    (SymbolGroupHeaderDefinition headerDefinition,
        List<Dictionary<string, string>> groupValues)
        GetSymbolDefinitionForm(ESymbolType symbolType);

    Task<string?> EvaluateSymbolPreview(SymbolDefinition definition, string featureKey);
}
