// Stand-in for Esri ArcGIS Runtime (not served by NuGet here): the token security and HTTP types the project names.
// The runtime's native library is not present here, so every entry into it throws DllNotFoundException, as the
// real runtime does on a machine without its native library. The callers catch exactly that and fall back to
// their own HttpClient token service (ArcgisTokenServiceFactory).
using Esri.ArcGISRuntime.Http;

namespace Esri.ArcGISRuntime
{
    internal static class NativeRuntime
    {
        internal static DllNotFoundException Missing() =>
            new DllNotFoundException("The ArcGIS Runtime native library (RuntimeCoreNet) is not available on this machine.");
    }
}

namespace Esri.ArcGISRuntime.Security
{
    public enum TokenAuthenticationType
    {
        ArcGISToken = 0,
        OAuthAuthorizationCode = 1,
        OAuthClientCredentials = 2
    }

    public class GenerateTokenOptions
    {
        public TimeSpan? TokenExpirationInterval { get; set; }

        public Uri Referer { get; set; }

        public TokenAuthenticationType TokenAuthenticationType { get; set; }
    }

    public class ServerInfo
    {
        public ServerInfo(Uri serverUri)
        {
            ServerUri = serverUri;
        }

        public Uri ServerUri { get; }

        public TokenAuthenticationType TokenAuthenticationType { get; set; }

        public Uri TokenServiceUri { get; set; }
    }

    public abstract class Credential
    {
        public Uri ServiceUri { get; protected set; }
    }

    public class TokenCredential : Credential
    {
        public string Token { get; protected set; }

        public DateTimeOffset? ExpirationDate { get; protected set; }

        public bool IsSsl { get; protected set; }

        public string UserName { get; protected set; }

        public string Password { get; protected set; }
    }

    public class ArcGISTokenCredential : TokenCredential
    {
        private ArcGISTokenCredential()
        {
        }

        public Task RefreshTokenAsync() => throw NativeRuntime.Missing();
    }

    public sealed class AuthenticationManager
    {
        private AuthenticationManager()
        {
        }

        public static AuthenticationManager Current => throw NativeRuntime.Missing();

        public IEnumerable<Credential> Credentials => throw NativeRuntime.Missing();

        public ServerInfo FindServerInfo(Uri serverUri) => throw NativeRuntime.Missing();

        public void RegisterServer(ServerInfo serverInfo) => throw NativeRuntime.Missing();

        public void AddCredential(Credential credential) => throw NativeRuntime.Missing();

        public void RemoveCredential(Credential credential) => throw NativeRuntime.Missing();

        public Task<ArcGISTokenCredential> GenerateCredentialAsync(Uri serviceUri, string username, string password, GenerateTokenOptions generateTokenOptions) =>
            throw NativeRuntime.Missing();
    }
}

namespace Esri.ArcGISRuntime.Http
{
    public class ArcGISHttpClientHandler : HttpClientHandler
    {
        public static event EventHandler<HttpRequestMessage> HttpRequestBegin;

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpRequestBegin?.Invoke(this, request);
            return base.SendAsync(request, cancellationToken);
        }
    }

    public class ArcGISWebException : Exception
    {
        public ArcGISWebException(string message, IReadOnlyList<string> details = null) : base(message)
        {
            Details = details ?? Array.Empty<string>();
        }

        public IReadOnlyList<string> Details { get; }
    }
}

namespace Esri.ArcGISRuntime.Arcade
{
    public enum ArcadeProfile
    {
        Restricted = 0
    }

    public class ArcadeExpression
    {
        public ArcadeExpression(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; }
    }

    public class ArcadeEvaluationResult
    {
        private ArcadeEvaluationResult()
        {
        }

        public object Result { get; private set; }
    }

    /// <summary> Arcade runs inside the native runtime: creating an evaluator throws DllNotFoundException here. </summary>
    public sealed class ArcadeEvaluator
    {
        private ArcadeEvaluator()
        {
        }

        public static Task<ArcadeEvaluator> CreateAsync(ArcadeExpression expression, ArcadeProfile profile) => throw NativeRuntime.Missing();

        public Task<ArcadeEvaluationResult> EvaluateAsync(IDictionary<string, object> profileVariables) => throw NativeRuntime.Missing();
    }
}
