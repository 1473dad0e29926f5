using System.Net;
using System.Net.Sockets;
using System.Net.Http.Json;
using System.Text.Json;
using static Common.Consts;
using Common;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using MiviZo;
using MiviZo.Controllers.Admin;
using MiviZo.Services.Application;
using Moq;
using Npgsql;
using Services.Application;

namespace Backend.Tests.Host;

/// <summary>
/// The program keeps its documents under APP_DOCUMENTS_PATH where the platform has no shared documents
/// folder (Linux); it is read once per process, so it is set before any test runs.
/// </summary>
internal static class DocumentsPath
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Set()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("APP_DOCUMENTS_PATH")))
        {
            Environment.SetEnvironmentVariable("APP_DOCUMENTS_PATH", Path.Combine(Path.GetTempPath(), "backend-tests", "Documents"));
        }
    }
}

/// <summary>
/// Starts the web host as Program does, on a real Kestrel on 127.0.0.1 and on three fresh
/// PostgreSQL databases (server on 127.0.0.1:5432, role postgres, trust), and drops them afterwards.
/// </summary>
public sealed class HostFixture : IAsyncLifetime
{
    private const string Server = "Host=127.0.0.1;Port=5432;Username=postgres";
    private readonly string suffix = Guid.NewGuid().ToString("N")[..12];

    public const string AdministratorPassword = "Host-test-1";

    public IWebHost WebHost { get; private set; }
    public Uri BaseAddress { get; private set; }
    public Uri GrpcAddress { get; private set; }
    public string SiteCode { get; private set; }

    /// <summary>
    /// Further command-line settings of the program, after the fixture's own.
    /// </summary>
    public string[] Arguments { get; init; } = [];

    private string Database(string name) => $"{Server};Database=hosttest_{name}_{suffix}";

    /// <summary>
    /// The server's installation folder (its content root): the shipped settings and the configurator's.
    /// </summary>
    private string InstallationFolder => Path.Combine(Path.GetTempPath(), $"hosttest_{suffix}");

    public async Task InitializeAsync()
    {
        HostCollection.ForgetCachedConnectionStrings();
        // Kestrel serves gRPC (HTTP/2) without TLS only on an HTTP/2-only endpoint, so the streams get
        // a second endpoint, on a free port, beside the HTTP/1.1 one.
        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            GrpcAddress = new Uri($"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}");
            probe.Stop();
        }

        // The administrator's password as the configurator saves it, encrypted in CommandXSettings.json beside
        // the shipped settings; the start-up sets it on the seeded administrator.
        Directory.CreateDirectory(InstallationFolder);
        File.Copy(Path.Combine(AppContext.BaseDirectory, "appsettings.json"), Path.Combine(InstallationFolder, "appsettings.json"));
        await File.WriteAllTextAsync(Path.Combine(InstallationFolder, "CommandXSettings.json"),
            JsonSerializer.Serialize(new { PasswordForAdministratorUser = EncryptionSettingsHelper.Encrypt(AdministratorPassword) }));

        WebHost = Program.CreateWebHostBuilder(
        [
            "--contentRoot=" + InstallationFolder,
            "--Kestrel:Endpoints:Http:Url=http://127.0.0.1:0",
            "--Kestrel:Endpoints:Grpc:Url=" + GrpcAddress,
            "--Kestrel:Endpoints:Grpc:Protocols=Http2",
            "--DatabaseProvider=postgresql",
            "--ConnectionStrings:CoreEntitiesContext=" + Database("core"),
            "--ConnectionStrings:DocumentArchiveContext=" + Database("documents"),
            "--ConnectionStrings:LogEntitiesContext=" + Database("logs"),
            .. Arguments,
        ]).Build();

        // As Program.Main: migrations and seed data first, then the server.
        DatabaseMigrationService.RunDatabaseMigrations(WebHost);

        await using (var connection = new NpgsqlConnection(Database("core")))
        {
            await connection.OpenAsync();
            await using var site = new NpgsqlCommand(
                "SELECT s.\"Code\" FROM \"Site\" s JOIN \"User\" u ON u.\"SiteId\" = s.\"Id\" WHERE u.\"Id\" = @id", connection);
            site.Parameters.AddWithValue("id", UsersIds.AdministratorId);
            SiteCode = (string)await site.ExecuteScalarAsync();
        }

        await WebHost.StartAsync();
        BaseAddress = WebHost.ServerFeatures.Get<IServerAddressesFeature>().Addresses.Select(a => new Uri(a)).First(a => a.Port != GrpcAddress.Port);
    }

    public async Task DisposeAsync()
    {
        if (WebHost != null)
        {
            await WebHost.StopAsync();
            WebHost.Dispose();
        }

        Directory.Delete(InstallationFolder, true);
        NpgsqlConnection.ClearAllPools();
        await using var connection = new NpgsqlConnection($"{Server};Database=postgres");
        await connection.OpenAsync();
        foreach (var name in new[] { "core", "documents", "logs" })
        {
            await using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS hosttest_{name}_{suffix} WITH (FORCE)", connection);
            await drop.ExecuteNonQueryAsync();
        }
    }
}

/// <summary>
/// The test classes that start the program run here, one host at a time after the parallel tests: the program
/// caches its connection strings once per process, so each host forgets the previous host's before it is built.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class HostCollection : ICollectionFixture<HostFixture>
{
    public const string Name = "Host";

    public static void ForgetCachedConnectionStrings() =>
        ((System.Collections.IDictionary)typeof(Common.ConnectionStringConfiguration)
            .GetField("cachedValues", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
            .GetValue(null)!).Clear();
}

[Collection(HostCollection.Name)]
public class HostStartTests(HostFixture host)
{
    private HttpClient Client() => new() { BaseAddress = host.BaseAddress };

    private async Task<HttpResponseMessage> Login(string password)
    {
        using var client = Client();
        return await client.PostAsJsonAsync("/api/login", new { Login = "AD", Password = password, Site = host.SiteCode });
    }

    private HubConnection CentralHub(string token) =>
        new HubConnectionBuilder()
            .WithUrl(new Uri(host.BaseAddress, "/hubs/central"), options =>
            {
                options.AccessTokenProvider = () => Task.FromResult(token);
                options.Transports = HttpTransportType.WebSockets;
            })
            .Build();

    [Fact]
    public async Task Started_host_is_live_signs_in_the_seeded_administrator_and_connects_the_central_hub()
    {
        using (var client = Client())
        {
            var live = await client.GetAsync("/health/live");
            Assert.Equal(HttpStatusCode.OK, live.StatusCode);
        }

        var response = await Login(HostFixture.AdministratorPassword);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var login = await response.Content.ReadFromJsonAsync<LoginReply>();
        Assert.True(login.IsAuthenticated);
        Assert.False(string.IsNullOrEmpty(login.Token));

        await using var hub = CentralHub(login.Token);
        await hub.StartAsync();
        Assert.Equal(HubConnectionState.Connected, hub.State);

        // A subscription goes through the hub's own method, so the connection is really usable.
        await hub.InvokeAsync("Subscribe", "/central/mission");
    }

    [Fact]
    public async Task Wrong_password_gets_no_token_and_the_central_hub_refuses_a_connection_without_one()
    {
        // A refused sign-in either answers with an error status or says so in the answer; it
        // never carries a token.
        var response = await Login("not-the-password");
        if (response.StatusCode == HttpStatusCode.OK)
        {
            var login = await response.Content.ReadFromJsonAsync<LoginReply>();
            Assert.False(login.IsAuthenticated);
            Assert.True(string.IsNullOrEmpty(login.Token));
        }
        else
        {
            Assert.Contains(response.StatusCode, new[] { HttpStatusCode.Unauthorized, HttpStatusCode.Forbidden, HttpStatusCode.BadRequest });
        }

        await using var hub = CentralHub(null);
        await Assert.ThrowsAnyAsync<Exception>(() => hub.StartAsync());
    }

    [Fact]
    public async Task Created_alarm_keyword_points_at_its_address_by_id()
    {
        var id = Guid.NewGuid();
        var service = new Mock<IAlarmKeywordService>();
        service.Setup(s => s.Add(It.IsAny<FormAlarmKeywordInputContract>(), It.IsAny<SynchronizedEntityCreationParams>())).ReturnsAsync(new AddOperationResultContract(id));

        var created = Assert.IsType<CreatedAtRouteResult>(await new AlarmKeywordsController(service.Object).Post(new FormAlarmKeywordInputContract()));

        var links = host.WebHost.Services.GetRequiredService<LinkGenerator>();
        Assert.Equal($"/api/admin/alarm-keywords/{id}", links.GetPathByRouteValues(created.RouteName, created.RouteValues));
    }

    [Fact]
    public async Task Startup_import_file_that_does_not_import_is_moved_aside_and_the_client_is_not_marked_active()
    {
        var lifetime = new Mock<IHostApplicationLifetime>();
        var control = new HostControl(host.WebHost.Services, lifetime.Object);
        var file = Path.Combine(control.StartupImportCxdfFilePath, $"broken_{Guid.NewGuid():N}.cxdf");
        await File.WriteAllTextAsync(file, "not an export");
        try
        {
            await control.PreAppStartupAsync(default);
            Assert.True(File.Exists(file + ".error"));
        }
        finally
        {
            File.Delete(file);
            File.Delete(file + ".error");
        }

        await using var connection = new NpgsqlConnection(host.WebHost.Services.GetRequiredService<Common.Interfaces.IConnectionStringConfiguration>().CoreEntitiesContext);
        await connection.OpenAsync();
        await using var state = new NpgsqlCommand("SELECT \"ClientState\" FROM \"SynchronizationClient\"", connection);
        Assert.Equal((int)Enums.ClientDataBaseState.ErrorResettingDataBase, (int)await state.ExecuteScalarAsync());
        lifetime.Verify(l => l.StopApplication());
    }

    private sealed class LoginReply
    {
        public bool IsAuthenticated { get; set; }
        public string Token { get; set; }
    }
}
