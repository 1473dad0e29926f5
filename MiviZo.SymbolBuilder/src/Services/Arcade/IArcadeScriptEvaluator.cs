/*
 * Evaluates an Arcade script against profile variables and returns text or null.
 */
namespace MiviZo.SymbolBuilder.Services.Arcade
{
    internal interface IArcadeScriptEvaluator
    {
        Task<string?> EvaluateAsync(Dictionary<string, object?> profileVariables);
    }
}
