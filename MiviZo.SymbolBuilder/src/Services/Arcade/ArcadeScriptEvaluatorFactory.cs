namespace MiviZo.SymbolBuilder.Services.Arcade
{
    /// <summary>
    /// Factory that selects the best available Arcade evaluator at runtime.
    /// Falls back through: Esri ArcGIS Runtime (ArcadeEvaluator) → Jint JS interpreter.
    /// </summary>
    internal static class ArcadeScriptEvaluatorFactory
    {
        /// <summary>
        /// Starts optimistic; once the native runtime fails to load, every later call goes straight
        /// to Jint for the life of the process.
        /// </summary>
        private static bool _esriAvailable = true;
        private static readonly object _lock = new();

        /// <summary>
        /// Creates an <see cref="IArcadeScriptEvaluator"/>.
        /// </summary>
        public static async Task<IArcadeScriptEvaluator> CreateAsync(string script)
        {
            // The flag is read without the lock, so concurrent first calls may each try the native
            // engine before one of them clears it.
            if (_esriAvailable)
            {
                try
                {
                    // Only load failures are caught; a script error from the native engine
                    // propagates rather than falling back.
                    return await EsriArcadeScriptEvaluator.CreateAsync(script);
                }
                catch (TypeInitializationException)
                {
                    lock (_lock) { _esriAvailable = false; }
                }
                catch (DllNotFoundException)
                {
                    lock (_lock) { _esriAvailable = false; }
                }
            }

            // Reached both when the native engine was never available and right after it failed to
            // load.
            return new JintArcadeScriptEvaluator(script);
        }
    }
}
