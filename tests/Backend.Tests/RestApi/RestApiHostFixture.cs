using static Common.Consts;
using System.IdentityModel.Tokens.Jwt;
using DomainServices.Interfaces.Security;
using Common;
using Common.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using MiviZo;
using MiviZo.RestApi.Contracts.Authentication;
using MiviZo.RestApi.Interfaces;
using MiviZo.Services.Application;
using Npgsql;

namespace Backend.Tests.RestApi;

/// <summary>
/// The web host's service container as Program builds it (not started), over three fresh PostgreSQL
/// databases migrated and seeded as at start; the seeded administrator gets the configured password. The REST API
/// services are resolved from it as the controllers get them, behind the licence filter.
/// </summary>
public sealed class RestApiHostFixture : IAsyncLifetime
{
    private const string Server = "Host=127.0.0.1;Port=5432;Username=postgres";
    private readonly string suffix = Guid.NewGuid().ToString("N")[..12];

    public const string AdministratorPassword = "Rest-test-1";

    public IWebHost WebHost { get; private set; }
    public string SiteCode { get; private set; }
    public Guid SiteId { get; private set; }

    /// <summary>
    /// The one sign-in of the administrator through the REST API (a user holds one session).
    /// </summary>
    public AuthenticationResultRestApiContract Login { get; private set; }

    private string Database(string name) => $"{Server};Database=resttest_{name}_{suffix}";

    /// <summary> The offline maps server's folders of this host (its sites' maps and its temporary files). </summary>
    public string OfflineMapsPath => Path.Combine(Path.GetTempPath(), "resttest_offlinemaps_" + suffix);

    public async Task InitializeAsync()
    {
        Backend.Tests.Host.HostCollection.ForgetCachedConnectionStrings();
        WebHost = Program.CreateWebHostBuilder(
        [
            "--DatabaseProvider=postgresql",
            // The administrator's password as the configurator saves it (encrypted); the start-up sets it.
            "--PasswordForAdministratorUser=" + EncryptionSettingsHelper.Encrypt(AdministratorPassword),
            // A single server: no synchronization (SynchronizationTypeEnum.Disabled).
            "--SynchronizationSettings:SynchronizationType=1",
            "--ConnectionStrings:CoreEntitiesContext=" + Database("core"),
            "--ConnectionStrings:DocumentArchiveContext=" + Database("documents"),
            "--ConnectionStrings:LogEntitiesContext=" + Database("logs"),
            "--OfflineMapsServer:BasePath=" + Path.Combine(OfflineMapsPath, "sites"),
            "--OfflineMapsServer:BaseTempPath=" + Path.Combine(OfflineMapsPath, "temp"),
        ]).Build();
        DatabaseMigrationService.RunDatabaseMigrations(WebHost);

        await using var connection = new NpgsqlConnection(Database("core"));
        await connection.OpenAsync();
        await using var site = new NpgsqlCommand(
            "SELECT s.\"Code\", s.\"Id\" FROM \"Site\" s JOIN \"User\" u ON u.\"SiteId\" = s.\"Id\" WHERE u.\"Id\" = @id", connection);
        site.Parameters.AddWithValue("id", UsersIds.AdministratorId);
        await using var reader = await site.ExecuteReaderAsync();
        await reader.ReadAsync();
        SiteCode = reader.GetString(0);
        SiteId = reader.GetGuid(1);

        using var scope = NewRequest();
        Login = await SignIn(scope);
    }

    /// <summary>
    /// A request scope with a fresh HTTP context, as one API call gets.
    /// </summary>
    public IServiceScope NewRequest()
    {
        var scope = WebHost.Services.CreateScope();
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
        return scope;
    }

    public Task<AuthenticationResultRestApiContract> SignIn(IServiceScope scope, string password = AdministratorPassword, string login = "AD") =>
        scope.ServiceProvider.GetRequiredService<IAuthenticationRestApiService>()
            .AuthenticateAsync(new AuthenticationRestApiContract { Login = login, Password = password, Site = SiteCode });

    /// <summary>
    /// A request of the signed-in administrator (or of another sign-in): the user of the HTTP context carries the
    /// claims of the access token, as the JWT bearer handler sets them.
    /// </summary>
    public Task<IServiceScope> NewSignedInRequest(AuthenticationResultRestApiContract login = null)
    {
        login ??= Login;
        Assert.True(login.IsAuthenticated, login.ErrorID);
        var scope = NewRequest();
        var parameters = scope.ServiceProvider.GetRequiredService<IJwtConfigurationProvider>().GetTokenValidationParameters();
        var httpContext = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext;
        httpContext.User = new JwtSecurityTokenHandler().ValidateToken(login.Token, parameters, out _);
        httpContext.Request.Headers.Authorization = "Bearer " + login.Token;
        return Task.FromResult(scope);
    }

    public async Task DisposeAsync()
    {
        WebHost?.Dispose();
        if (Directory.Exists(OfflineMapsPath))
        {
            Directory.Delete(OfflineMapsPath, true);
        }

        NpgsqlConnection.ClearAllPools();
        await using var connection = new NpgsqlConnection($"{Server};Database=postgres");
        await connection.OpenAsync();
        foreach (var name in new[] { "core", "documents", "logs" })
        {
            await using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS resttest_{name}_{suffix} WITH (FORCE)", connection);
            await drop.ExecuteNonQueryAsync();
        }
    }
}

/// <summary>
/// One host for all REST API test classes, run alone after the parallel tests: the host's
/// connection settings are process-wide, so it must not migrate beside another host.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class RestApiHostCollection : ICollectionFixture<RestApiHostFixture>
{
    public const string Name = "REST API host";
}
