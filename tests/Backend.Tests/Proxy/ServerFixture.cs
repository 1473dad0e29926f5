using Common.Security;
using DomainModel.Security;
using DomainServices.Interfaces.HostedService;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using MiviZo;
using MiviZo.Services.Application;
using Npgsql;

namespace Backend.Tests.Proxy;

/// <summary>
/// The server as Program builds it (Startup, Autofac, migrations and seed data), started on a
/// Kestrel on 127.0.0.1 over three fresh PostgreSQL databases that are dropped afterwards. Shared by
/// the proxy, mail and mobile sync tests, which run their jobs in the first seeded site.
/// </summary>
public sealed class ServerFixture : IAsyncLifetime
{
    private static string Server =>
        Environment.GetEnvironmentVariable("TEST_PG") is { Length: > 0 } value ? value : "Host=127.0.0.1;Port=5432;Username=postgres";

    private readonly string suffix = Guid.NewGuid().ToString("N")[..12];

    public IWebHost WebHost { get; private set; }
    public Uri BaseAddress { get; private set; }

    private string Database(string name) => $"{Server};Database=srvtest_{name}_{suffix}";

    public async Task InitializeAsync()
    {
        Backend.Tests.Host.HostCollection.ForgetCachedConnectionStrings();
        WebHost = Program.CreateWebHostBuilder(
        [
            "--urls=http://127.0.0.1:0",
            "--DatabaseProvider=postgresql",
            "--ConnectionStrings:CoreEntitiesContext=" + Database("core"),
            "--ConnectionStrings:DocumentArchiveContext=" + Database("documents"),
            "--ConnectionStrings:LogEntitiesContext=" + Database("logs"),
        ]).Build();
        DatabaseMigrationService.RunDatabaseMigrations(WebHost);

        await WebHost.StartAsync();
        BaseAddress = new Uri(WebHost.ServerFeatures.Get<IServerAddressesFeature>().Addresses.First());
    }

    /// <summary>
    /// Runs a job in a new scope as the hosted services do: impersonating the first site.
    /// </summary>
    public async Task<T> InSite<T>(Func<IServiceProvider, Task<T>> job)
    {
        using var scope = WebHost.Services.CreateScope();
        var claims = (await scope.ServiceProvider.GetRequiredService<IHostedServiceSiteClaimsProvider>().Get()).First();
        using var _ = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>().Impersonate(claims);
        return await job(scope.ServiceProvider);
    }

    public async Task DisposeAsync()
    {
        if (WebHost != null)
        {
            await WebHost.StopAsync();
            WebHost.Dispose();
        }

        NpgsqlConnection.ClearAllPools();
        await using var connection = new NpgsqlConnection($"{Server};Database=postgres");
        await connection.OpenAsync();
        foreach (var name in new[] { "core", "documents", "logs" })
        {
            await using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS srvtest_{name}_{suffix} WITH (FORCE)", connection);
            await drop.ExecuteNonQueryAsync();
        }
    }
}

[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class ServerCollection : ICollectionFixture<ServerFixture>
{
    public const string Name = "Started server";
}
