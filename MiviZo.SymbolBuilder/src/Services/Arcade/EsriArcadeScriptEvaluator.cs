/*
 * Wraps the ArcGIS Runtime Arcade evaluator behind IArcadeScriptEvaluator. It is built through the
 * async factory, which compiles the script once for later evaluations.
 */
using Esri.ArcGISRuntime;
using Esri.ArcGISRuntime.Arcade;

namespace MiviZo.SymbolBuilder.Services.Arcade
{
    internal sealed class EsriArcadeScriptEvaluator : IArcadeScriptEvaluator
    {
        private readonly ArcadeEvaluator _evaluator;

        private EsriArcadeScriptEvaluator(ArcadeEvaluator evaluator)
        {
            _evaluator = evaluator;
        }

        public static async Task<EsriArcadeScriptEvaluator> CreateAsync(string script)
        {
            var expression = new ArcadeExpression(script);
            // The evaluator is created with the Restricted Arcade profile.
            var evaluator = await ArcadeEvaluator.CreateAsync(expression, ArcadeProfile.Restricted).ConfigureAwait(false);
            return new EsriArcadeScriptEvaluator(evaluator);
        }

        public async Task<string?> EvaluateAsync(Dictionary<string, object?> profileVariables)
        {
            var result = await _evaluator.EvaluateAsync(profileVariables).ConfigureAwait(false);
            // A null Arcade result is returned as null rather than as an empty string.
            return result.Result?.ToString();
        }
    }
}
