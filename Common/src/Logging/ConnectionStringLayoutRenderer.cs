/*
 * NLog layout renderer that looks up a named connection string in a static IConfiguration,
 * decrypts it and appends the plain text to the rendered layout. Configuration must be assigned
 * through NLogLoggerExtensions before NLog parses a configuration that uses the renderer. Each
 * failure path writes to NLog's internal logger and appends nothing, so the target receives an
 * empty value.
 */
using System.Collections.Concurrent;
using System.Text;
using Microsoft.Extensions.Configuration;
using NLog;
using NLog.Common;
using NLog.Config;
using NLog.LayoutRenderers;

namespace Common.Logging
{
    /// <summary>
    /// Renders a connection string from the configuration in decrypted form; decrypted values are cached.
    /// </summary>

[LayoutRenderer(RendererName)]
    public class ConnectionStringLayoutRenderer : LayoutRenderer
    {
        public const string RendererName = "cx-connectionstring";
        /// <summary>
        /// Keyed by the encrypted text and shared by all instances and threads; only successful
        /// decryptions are stored, so a value that fails to decrypt is tried again on every render.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> decryptedValues = new ConcurrentDictionary<string, string>();

        public static IConfiguration Configuration { get; set; }

        [RequiredParameter]
        [DefaultParameter]
        public string Name { get; set; }

        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            if (Configuration == null)
            {
                InternalLogger.Error("${{{0}}}: no configuration registered, call {1}.{2} before loading the NLog configuration.",
                    RendererName,
                    nameof(NLogLoggerExtensions),
                    nameof(NLogLoggerExtensions.RegisterConnectionStringRenderer));
                return;
            }

            // Name is the default parameter, so ${cx-connectionstring:MyDb} reads the "MyDb" entry
            // of the ConnectionStrings section.
            var value = Configuration.GetConnectionString(Name);
            if (string.IsNullOrEmpty(value))
            {
                InternalLogger.Error("${{{0}}}: connection string '{1}' is missing or empty in the configuration.", RendererName, Name);
                return;
            }

            var decrypted = Decrypt(value);
            if (string.IsNullOrEmpty(decrypted))
            {
                InternalLogger.Error("${{{0}}}: connection string '{1}' could not be decrypted, the target will not be able to connect.", RendererName, Name);
                return;
            }

            builder.Append(decrypted);
        }

        private static string Decrypt(string value)
        {
            if (decryptedValues.TryGetValue(value, out var cached))
                return cached;

            var decrypted = EncryptionConnectionStringHelper.DecryptConnectionString(value, null);
            if (!string.IsNullOrEmpty(decrypted))
                decryptedValues[value] = decrypted;

            return decrypted;
        }
    }
}
