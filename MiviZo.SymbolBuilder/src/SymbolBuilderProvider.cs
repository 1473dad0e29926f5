/*
 * Holds one shared symbol builder that is loaded on first use. GetSymbolBuilder hands every caller
 * the same loading task. ClearInterpreters swaps in a fresh Lazy, so the next call reloads the
 * style files from disk.
 */
namespace MiviZo.SymbolBuilder
{
    internal class SymbolBuilderProvider : ISymbolBuilderProvider, IDisposable
    {

        private Lazy<Task<ISymbolBuilder>> _symbolBuilder = new(async () => await CxSymbolBuilder.FromInterpreters());

        public Task<ISymbolBuilder> GetSymbolBuilder()
        {
            return _symbolBuilder.Value;
        }

        public Task ClearInterpreters()
        {
            if (_symbolBuilder.IsValueCreated)
            {
                // The old builder is disposed in the background once its task completes, only if
                // it implements IDisposable; the call returns without waiting.
                _ = _symbolBuilder.Value.ContinueWith(t =>
                {
                    if (t.Status == TaskStatus.RanToCompletion && t.Result is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }, TaskScheduler.Default);
            }

            //werden nich sofort erstellt
            _symbolBuilder = new Lazy<Task<ISymbolBuilder>>(async () => await CxSymbolBuilder.FromInterpreters());
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            if (_symbolBuilder.IsValueCreated)
            {
                _symbolBuilder.Value.Dispose();
            }
        }
    }
}
