using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Json;
using System.Reflection;
using System.Runtime.Loader;
using Backend.Tests.Host;
using Backend.Tests.RestApi;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Interfaces;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Synchronization;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Services.Synchronization.Internal;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Admin;
using MiviZo.Controllers.Missions;
using MockQueryable;
using Moq;
using Npgsql;

namespace Backend.Tests.Synchronization;

/// <summary>
/// Loads the program (and this test assembly) once more, apart from every other copy: the program keeps its
/// connection strings, broker connection, synchronization settings and states in static fields, one set per
/// process, so each program of a master/client pair gets its own load context, as if it ran in its own process.
/// The .NET shared framework stays shared.
/// </summary>
internal sealed class ProgramLoadContext(string name) : AssemblyLoadContext(name)
{
    private static readonly HashSet<string> SharedFramework = new[] { typeof(object), typeof(HttpContext) }
        .SelectMany(t => Directory.GetFiles(Path.GetDirectoryName(t.Assembly.Location)!, "*.dll"))
        .Select(Path.GetFileNameWithoutExtension)
        .ToHashSet(StringComparer.OrdinalIgnoreCase);

    private readonly AssemblyDependencyResolver resolver = new(typeof(ProgramLoadContext).Assembly.Location);

    protected override Assembly Load(AssemblyName assemblyName) =>
        SharedFramework.Contains(assemblyName.Name!) || resolver.ResolveAssemblyToPath(assemblyName) is not { } path
            ? null
            : LoadFromAssemblyPath(path);

    protected override IntPtr LoadUnmanagedDll(string unmanagedDllName) =>
        resolver.ResolveUnmanagedDllToPath(unmanagedDllName) is { } path ? LoadUnmanagedDllFromPath(path) : IntPtr.Zero;

    /// <summary>
    /// A <see cref="SynchronizationNode"/> of a new load context; its members take and give only shared types.
    /// </summary>
    public static dynamic NewNode(string name)
    {
        var context = new ProgramLoadContext(name);
        var assembly = context.LoadFromAssemblyPath(typeof(SynchronizationNode).Assembly.Location);
        return Activator.CreateInstance(assembly.GetType(typeof(SynchronizationNode).FullName!)!)!;
    }
}

/// <summary>
/// One program of the pair, inside its own <see cref="ProgramLoadContext"/>: the host as the tests start it
/// (HostFixture, own databases, synchronization type Full), and what its administrator does through the
/// program's own controllers and services (built from a request's container, behind the licence filter).
/// </summary>
public sealed class SynchronizationNode
{
    private readonly HostFixture host = new() { Arguments = ["--SynchronizationSettings:SynchronizationType=" + (int)SynchronizationTypeEnum.Full] };
    private string token;

    public string BaseAddress => host.BaseAddress.ToString();
    public string SiteCode => host.SiteCode;
    public string Password => HostFixture.AdministratorPassword;

    public async Task Start()
    {
        // Names the program loads by name (its controllers' assembly, serialized types) come from this context.
        using var reflection = AssemblyLoadContext.GetLoadContext(GetType().Assembly)!.EnterContextualReflection();
        await host.InitializeAsync();
        using var client = new HttpClient { BaseAddress = host.BaseAddress };
        var login = await client.PostAsJsonAsync("/api/login", new { Login = "AD", Password, Site = SiteCode });
        token = (await login.Content.ReadFromJsonAsync<Reply>()).Token;
        Assert.False(string.IsNullOrEmpty(token), await login.Content.ReadAsStringAsync());
    }

    public Task Stop() => host.DisposeAsync();

    /// <summary>
    /// A request of the signed-in administrator, as the JWT bearer handler leaves it.
    /// </summary>
    private IServiceScope Request()
    {
        var scope = host.WebHost.Services.CreateScope();
        var parameters = scope.ServiceProvider.GetRequiredService<IJwtConfigurationProvider>().GetTokenValidationParameters();
        var context = new DefaultHttpContext { RequestServices = scope.ServiceProvider, User = new JwtSecurityTokenHandler().ValidateToken(token, parameters, out _) };
        context.Request.Headers.Authorization = "Bearer " + token;
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
        return scope;
    }

    private static T Body<T>(IActionResult result) => (T)Assert.IsType<OkObjectResult>(result).Value;

    private static SynchronizationConfigurationContract Broker(SynchronizationRoleEnum role) => new()
    {
        SynchronizationRole = role,
        QueueUrl = "127.0.0.1",
        Port = 5672,
        QueueUsername = "guest",
        QueuePassword = "guest",
        IsQueuePasswordChanged = true,
        ConnectionEncryptionMode = ConnectionEncryptionModeEnum.NoEncryption,
    };

    /// <summary>Saves the master role through the configuration controller; gives the result (success:message).</summary>
    public async Task<string> ConfigureAsMaster()
    {
        using var scope = Request();
        var contract = Broker(SynchronizationRoleEnum.Master);
        contract.ManagementUrl = "http://127.0.0.1:15672";
        contract.ManagementUsername = "guest";
        contract.ManagementPassword = "guest";
        contract.IsManagementPasswordChanged = true;
        var result = Body<OperationResultContract>(await ActivatorUtilities.CreateInstance<SynchronizationConfigurationController>(scope.ServiceProvider).AddOrUpdate(contract));
        return result.Success + ":" + result.Message;
    }

    /// <summary>The master's synchronization state, as the clients' page shows it.</summary>
    public async Task<string> MasterState()
    {
        using var scope = Request();
        return (await scope.ServiceProvider.GetRequiredService<ISynchronizationFacade>().GetSynchronizationMasterState()).State.ToString();
    }

    public async Task<string> RegisterClient(string name)
    {
        using var scope = Request();
        var result = Body<AddOperationResultContract>(await ActivatorUtilities.CreateInstance<SynchronizationClientsController>(scope.ServiceProvider)
            .Add(new SynchronizationClientDataContract { Name = name, IsActive = true, FullSynchronization = true, AllowedDepartments = [] }));
        return result.Success + ":" + result.Message;
    }

    public async Task<string> ConfigureAsClient(string name, string masterUrl, string masterSite, string masterPassword)
    {
        using var scope = Request();
        var contract = Broker(SynchronizationRoleEnum.Client);
        contract.Name = name;
        contract.MasterUrl = masterUrl;
        contract.MasterSite = masterSite;
        contract.MasterUsername = "AD";
        contract.MasterPassword = masterPassword;
        contract.IsMasterPasswordChanged = true;
        contract.OfflineIntervalInMiliseconds = 5000;
        contract.OfflineTimeoutInMiliseconds = 5000;
        var result = Body<OperationResultContract>(await ActivatorUtilities.CreateInstance<SynchronizationConfigurationController>(scope.ServiceProvider).AddOrUpdate(contract));
        return result.Success + ":" + result.Message;
    }

    public bool IsConnectedToMaster()
    {
        using var scope = Request();
        return scope.ServiceProvider.GetRequiredService<ISynchronizationClientConnectionStateService>().IsConnected();
    }

    public async Task<string> AddDepartmentStation(string name, string abbreviation)
    {
        using var scope = Request();
        var result = Body<OperationResultContract>(await ActivatorUtilities.CreateInstance<DepartmentStationController>(scope.ServiceProvider)
            .Add(new DepartmentStationFormInputContract { Name = name, Abbreviation = abbreviation }));
        return result.Success + ":" + result.Message;
    }

    /// <summary>Whether the program holds a licence (none is ever made or shipped).</summary>
    public async Task<bool> HasLicence()
    {
        using var scope = Request();
        return await scope.ServiceProvider.GetRequiredService<ILicenseManager>().GetLicenseForUnknownUser() != null;
    }

    /// <summary>Creates a mission through the missions controller.</summary>
    public async Task AddMission(string keyword)
    {
        using var scope = Request();
        await ActivatorUtilities.CreateInstance<MissionsController>(scope.ServiceProvider)
            .Post(new AddEditMissionContract { Keyword = keyword, MissionCategoryAndType = MissionCategoryAndTypeFlattened.Mission_Standard });
    }

    /// <summary>How many rows of the program's core database the query counts (one parameter, @value).</summary>
    public async Task<long> Count(string sql, string value)
    {
        await using var connection = new NpgsqlConnection(host.WebHost.Services.GetRequiredService<IConnectionStringConfiguration>().CoreEntitiesContext);
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        command.Parameters.AddWithValue("value", value);
        return (long)await command.ExecuteScalarAsync();
    }

    private sealed class Reply
    {
        public string Token { get; set; }
    }
}

[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class SynchronizationCollection
{
    public const string Name = "Synchronization";
}

/// <summary>
/// A master and a client, two programs on one machine with the RabbitMQ broker on 127.0.0.1 (management and
/// STOMP plugins), each on its own databases.
/// </summary>
[Collection(SynchronizationCollection.Name)]
public class MasterClientSynchronizationTests
{
    private static async Task Eventually(Func<Task<bool>> condition, string what, int seconds = 90)
    {
        for (var end = DateTime.UtcNow.AddSeconds(seconds); DateTime.UtcNow < end; await Task.Delay(1000))
        {
            if (await condition())
            {
                return;
            }
        }

        Assert.Fail(what);
    }

    [Fact]
    public async Task Client_connects_to_the_master_and_takes_its_department_stations_and_a_mission_stops_at_the_licence()
    {
        var master = ProgramLoadContext.NewNode("master");
        var client = ProgramLoadContext.NewNode("client");
        var clientName = "client" + Guid.NewGuid().ToString("N")[..6];
        try
        {
            await master.Start();
            await client.Start();

            Assert.Equal("True:", (string)await master.ConfigureAsMaster());
            // The master takes clients once its broker connection is up.
            await Eventually(async () => (string)await master.MasterState() == "RealtimeSynchronization", "the master did not connect to the broker");
            Assert.Equal("True:", (string)await master.RegisterClient(clientName));
            Assert.Equal("True:", (string)await client.ConfigureAsClient(clientName, (string)master.BaseAddress, (string)master.SiteCode, (string)master.Password));
            await Eventually(() => Task.FromResult((bool)client.IsConnectedToMaster()), "the client did not connect");

            var station = "Station " + clientName;
            Assert.Equal("True:", (string)await master.AddDepartmentStation(station, "S" + clientName[^6..]));
            await Eventually(async () => (long)await client.Count("SELECT count(*) FROM \"DepartmentStation\" WHERE \"Name\" = @value", station) == 1,
                "the department station did not arrive on the client");

            // A mission to share: creating it reads the licence for its organogram kind before storing it
            // (MissionSubservice.AddNewMission, license.IsForPolice) and without a licence stops there. A client
            // takes a shared mission in through the same read (AddNewMission, AddIntialSyncMission), so the step
            // of a client's change to a shared mission ends here.
            Assert.False((bool)await master.HasLicence());
            var stop = await Assert.ThrowsAsync<NullReferenceException>(async () => await master.AddMission("Fire " + clientName));
            Assert.Contains("MissionSubservice.AddNewMission", stop.StackTrace);
        }
        finally
        {
            await client.Stop();
            await master.Stop();
        }
    }
}

/// <summary> The client's requests to a stand-in master that takes only the newest token it gave and not a revoked one. </summary>
public class InternalCommunicationClientTests : IDisposable
{
    private readonly System.Net.HttpListener listener = new();
    private readonly string server;
    private int logins;
    private string revoked;

    public InternalCommunicationClientTests()
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        server = $"http://127.0.0.1:{((System.Net.IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        listener.Prefixes.Add(server);
        listener.Start();
        _ = Serve();
    }

    public void Dispose() => listener.Close();

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            System.Net.HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }

            var token = context.Request.Headers["Authorization"];
            var answer = context.Request.Url!.AbsolutePath == "/api/login" ? $"{{\"IsAuthenticated\":true,\"Token\":\"t{++logins}\"}}"
                : token == $"Bearer t{logins}" && token != $"Bearer {revoked}" ? "{}" : null;
            context.Response.StatusCode = answer == null ? 401 : 200;
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(System.Text.Encoding.UTF8.GetBytes(answer ?? ""));
            context.Response.Close();
        }
    }

    [Fact]
    public async Task A_token_the_master_rejects_is_dropped_and_the_next_request_signs_in_again()
    {
        var client = new DomainServices.Services.InternalCommunication.InternalCommunicationClient(server, "site", "sync", "secret");
        Assert.True((await client.SendGetAsync<object>("api/state")).IsSuccess);

        revoked = "t1";
        Assert.False((await client.SendGetAsync<object>("api/state")).IsSuccess);
        Assert.True((await client.SendGetAsync<object>("api/state")).IsSuccess);
        Assert.Equal(2, logins);
    }
}

/// <summary> The STOMP transport's connection check of the program's container against a stand-in broker on WebSocket over TLS. </summary>
[Collection(RestApiHostCollection.Name)]
public class STOMPTransportProviderTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Connection_check_with_the_server_certificate_refuses_a_broker_whose_certificate_no_authority_signed()
    {
        using var key = System.Security.Cryptography.RSA.Create(2048);
        var request = new System.Security.Cryptography.X509Certificates.CertificateRequest("CN=127.0.0.1", key, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(System.Net.IPAddress.Loopback, 0, listen => listen.UseHttps(certificate)));
        await using var broker = builder.Build();
        broker.UseWebSockets();
        broker.Run(async context => { using var socket = await context.WebSockets.AcceptWebSocketAsync(); await socket.ReceiveAsync(new byte[4096], default); });
        await broker.StartAsync();

        var accepted = await host.WebHost.Services.GetRequiredService<STOMPTransportProvider>().ValidateConnectionSettings(new QueueBrokerConnectionSettings
        {
            IsSTOMP = true, Url = "127.0.0.1", SslPort = new Uri(broker.Urls.First()).Port, VirtualHost = "/ws", Username = "guest", Password = "guest",
            ConnectionEncryptionMode = ConnectionEncryptionModeEnum.ServerCertificate, SslCertificateServerName = "127.0.0.1"
        }, false);

        Assert.False(accepted);
    }

    [Fact]
    public async Task A_message_its_handler_refuses_is_answered_with_a_negative_acknowledgement()
    {
        var answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(System.Net.IPAddress.Loopback, 0));
        await using var broker = builder.Build();
        broker.UseWebSockets();
        broker.Run(async context =>
        {
            using var socket = await context.WebSockets.AcceptWebSocketAsync();
            var buffer = new byte[4096];
            for (var received = await socket.ReceiveAsync(buffer, default); received.MessageType != System.Net.WebSockets.WebSocketMessageType.Close; received = await socket.ReceiveAsync(buffer, default))
            {
                var command = System.Text.Encoding.UTF8.GetString(buffer, 0, received.Count).Split('\n')[0];
                var reply = command switch
                {
                    "CONNECT" => "CONNECTED\nversion:1.2\nheart-beat:0,0\n\n\0",
                    "SUBSCRIBE" => "MESSAGE\ndestination:/amq/queue/session-q\nmessage-id:m1\nsubscription:sub-session-q\n\n{}\0",
                    _ => null,
                };
                if (reply != null) await socket.SendAsync(System.Text.Encoding.UTF8.GetBytes(reply), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
                if (command is "ACK" or "NACK") answer.TrySetResult(command);
            }
        });
        await broker.StartAsync();
        var settings = new Mock<ISynchronizationSettingsService>();
        settings.Setup(s => s.GetSynchronizationRole()).Returns(SynchronizationRoleEnum.Client);
        settings.Setup(s => s.GetSynchronizationQueueBrokerConnectionSettings()).Returns(new QueueBrokerConnectionSettings
        {
            IsSTOMP = true, Url = "127.0.0.1", Port = new Uri(broker.Urls.First()).Port, VirtualHost = "/", Username = "guest", Password = "guest"
        });
        var strategy = new Mock<DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies.ISynchronizationClientEventConsumerStrategy>();
        strategy.Setup(s => s.GetConsumingFunction()).Returns((_, _) => Task.FromResult(false));
        var provider = new STOMPTransportProvider(new ServiceCollection().AddSingleton<Microsoft.Extensions.Configuration.IConfiguration>(new Microsoft.Extensions.Configuration.ConfigurationBuilder().Build())
            .AddSingleton(settings.Object).AddSingleton(strategy.Object).AddSingleton(Mock.Of<Common.Logging.ILogger>()).BuildServiceProvider());
        try
        {
            await provider.InitializeConnectionAsync();
            for (var end = DateTime.UtcNow.AddSeconds(10); !provider.IsRabbitConnectionAvailable() && DateTime.UtcNow < end; await Task.Delay(100)) { }
            await provider.ConsumeFromQueueAsync("session-q");

            Assert.Equal("NACK", await answer.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        }
        finally
        {
            await provider.DeleteConnectionAsync();
        }
    }

    [Fact]
    public async Task A_connection_rebuilt_after_a_broker_error_subscribes_to_its_queue_again()
    {
        var connections = 0;
        var subscribedAgain = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(System.Net.IPAddress.Loopback, 0));
        await using var broker = builder.Build();
        broker.UseWebSockets();
        broker.Run(async context =>
        {
            using var socket = await context.WebSockets.AcceptWebSocketAsync();
            var connection = Interlocked.Increment(ref connections);
            var buffer = new byte[4096];
            for (var received = await socket.ReceiveAsync(buffer, default); received.MessageType != System.Net.WebSockets.WebSocketMessageType.Close; received = await socket.ReceiveAsync(buffer, default))
            {
                var command = System.Text.Encoding.UTF8.GetString(buffer, 0, received.Count).Split('\n')[0];
                // The first connection answers its subscription with an ERROR frame and stays open.
                var reply = command switch
                {
                    "CONNECT" => "CONNECTED\nversion:1.2\nheart-beat:0,0\n\n\0",
                    "SUBSCRIBE" when connection == 1 => "ERROR\nmessage:queue not ready\n\n\0",
                    _ => null,
                };
                if (reply != null) await socket.SendAsync(System.Text.Encoding.UTF8.GetBytes(reply), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
                if (command == "SUBSCRIBE" && connection == 2) subscribedAgain.TrySetResult();
            }
        });
        await broker.StartAsync();
        var settings = new Mock<ISynchronizationSettingsService>();
        settings.Setup(s => s.GetSynchronizationQueueBrokerConnectionSettings()).Returns(new QueueBrokerConnectionSettings
        {
            IsSTOMP = true, Url = "127.0.0.1", Port = new Uri(broker.Urls.First()).Port, VirtualHost = "/", Username = "guest", Password = "guest"
        });
        var provider = new STOMPTransportProvider(new ServiceCollection().AddSingleton<Microsoft.Extensions.Configuration.IConfiguration>(new Microsoft.Extensions.Configuration.ConfigurationBuilder().Build())
            .AddSingleton(settings.Object).AddSingleton(Mock.Of<Common.Logging.ILogger>()).BuildServiceProvider());
        try
        {
            await provider.InitializeConnectionAsync();
            for (var end = DateTime.UtcNow.AddSeconds(10); !provider.IsRabbitConnectionAvailable() && DateTime.UtcNow < end; await Task.Delay(100)) { }
            await provider.ConsumeFromQueueAsync("session-q");
            for (var end = DateTime.UtcNow.AddSeconds(10); !provider.ShouldConnectionBeReset() && DateTime.UtcNow < end; await Task.Delay(100)) { }

            await provider.InitializeConnectionAsync();
            for (var end = DateTime.UtcNow.AddSeconds(10); !provider.IsRabbitConnectionAvailable() && DateTime.UtcNow < end; await Task.Delay(100)) { }
            await provider.ConsumeFromQueueAsync("session-q");

            await subscribedAgain.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }
        finally
        {
            await provider.DeleteConnectionAsync();
        }
    }
}

/// <summary> The master's reset of the synchronization, its steps answered by stand-ins. </summary>
public class SynchronizationMasterResetTests
{
    [Fact]
    public async Task A_reset_whose_step_fails_leaves_the_master_realtime_with_its_services_started()
    {
        var state = SynchronizationMasterStateEnum.RealtimeSynchronization;
        var states = new Mock<DomainServices.Interfaces.Synchronization.Internal.Management.ISynchronizationMasterStateManager>();
        states.Setup(m => m.GetMasterSynchronizationState()).ReturnsAsync(() => state);
        states.Setup(m => m.UpdateMasterSynchronizationState(It.IsAny<SynchronizationMasterStateEnum>())).Callback((SynchronizationMasterStateEnum s) => state = s).Returns(Task.CompletedTask);
        var settings = new Mock<ISynchronizationSettingsService>();
        settings.Setup(s => s.GetSynchronizationRole()).Returns(SynchronizationRoleEnum.Master);
        var clients = new Mock<DomainServices.Interfaces.Synchronization.Internal.ISynchronizationMasterClientsSubservice>();
        clients.Setup(c => c.DeleteAllClients()).ThrowsAsync(new InvalidOperationException("broker down"));
        var controlling = new Mock<ISynchronizationControllingService>();
        var service = new DomainServices.Services.Synchronization.SynchronizationMasterService(null, settings.Object, null, clients.Object, null, null, states.Object, null, null,
            Mock.Of<DomainServices.Interfaces.Synchronization.Internal.Events.IEventInternalQueueStorage>(), null, null, Mock.Of<DomainServices.Security.Sessions.IUserSessionManager>(),
            null, null, null, null, null, controlling.Object, null, Mock.Of<Common.Logging.ILogger>());

        await Assert.ThrowsAsync<InvalidOperationException>(() => service.RunResetSynchronizationIfNotStarted());

        Assert.Equal(SynchronizationMasterStateEnum.RealtimeSynchronization, state);
        controlling.Verify(c => c.StartSynchronizationHostedServicesAsync(), Times.Once);
    }
}

/// <summary> The synchronization role an installation may take after the one it has. </summary>
public class SynchronizationConfigurationRoleChangeTests
{
    [Fact]
    public void An_installation_set_to_no_synchronization_may_take_the_client_or_master_role()
    {
        var validation = new DomainServices.Services.Synchronization.SynchronizationConfigurationValidationService(null, null);

        Assert.True(validation.ValidateConfigurationTypeChange(SynchronizationRoleEnum.NoSynchronization, SynchronizationRoleEnum.Client));
        Assert.True(validation.ValidateConfigurationTypeChange(SynchronizationRoleEnum.NoSynchronization, SynchronizationRoleEnum.Master));
    }

    [Fact]
    public async Task The_form_of_an_installation_set_to_no_synchronization_offers_the_client_and_master_roles()
    {
        var configuration = new Mock<ISynchronizationConfigurationRetrievingService>();
        configuration.Setup(c => c.GetLatestConfiguration()).ReturnsAsync(new global::DomainModel.Entitites.SynchronizationConfiguration { ConfigurationType = SynchronizationRoleEnum.NoSynchronization });
        var sites = new Mock<DomainServices.Repositories.ISiteEntitiesRepository<global::DomainModel.Entitites.Site>>();
        sites.Setup(r => r.GetMany(It.IsAny<System.Linq.Expressions.Expression<Func<global::DomainModel.Entitites.Site, bool>>>())).Returns(new List<global::DomainModel.Entitites.Site>().BuildMock());
        var service = new DomainServices.Services.Administration.Synchronization.SynchronizationConfigurationService(null, configuration.Object, sites.Object, null, null, null, null, null, null, null, null, null, null, null);

        var form = await service.GetFormAsync();

        Assert.Equal([SynchronizationRoleEnum.Master, SynchronizationRoleEnum.Client], form.ConfigurationTypes.Select(t => t.Value).Where(r => r != SynchronizationRoleEnum.NoSynchronization).Order());
    }
}

/// <summary> One pass of the synchronization event publisher, its services answered by stand-ins. </summary>
public class EventPublisherHostedServiceTests
{
    [Fact]
    public async Task A_publisher_run_that_throws_is_logged_and_the_pass_still_waits_its_two_seconds()
    {
        var rabbit = new Mock<DomainServices.Interfaces.Synchronization.Internal.ISynchronizationRabbitProvider>();
        rabbit.Setup(r => r.IsRabbitConnectionReadyToUse()).Returns(true);
        var publisher = new Mock<DomainServices.Interfaces.Synchronization.Internal.IEventPublisherService>();
        publisher.Setup(p => p.Run()).ThrowsAsync(new InvalidOperationException("broker down"));
        var logger = new Mock<Common.Logging.ILogger>();
        using var scope = new ServiceCollection().AddSingleton(Mock.Of<ISynchronizationSettingsService>()).AddSingleton(rabbit.Object).AddSingleton(publisher.Object)
            .BuildServiceProvider().CreateScope();
        var service = new global::Services.HostedServices.EventPublisherHostedService(null, logger.Object, null);

        var watch = System.Diagnostics.Stopwatch.StartNew();
        await service.StartSynchronizationHostedServiceAction(scope);

        Assert.True(watch.Elapsed >= TimeSpan.FromMilliseconds(1900), watch.Elapsed.ToString());
        logger.Verify(l => l.Error(It.Is<Exception>(e => e.Message == "broker down"), It.IsAny<string>(), It.IsAny<object[]>()), Times.Once);
    }
}
