namespace MiviZo.Proxy
{
    /// <summary>
    /// Narrow interface implemented by DbProxyConfigProvider so callers can
    /// request a live reload without holding a reference to the concrete type.
    /// </summary>
    public interface IProxyReload
    {
        /// <summary>
        /// Swaps in a freshly built config and fires the old change token.
        /// </summary>
        void Reload();
    }
}
