// Stand-in for IntelliTect.AspNetCore.SignalR.SqlServer, which no registry here serves: only the
// members the project calls. Every server of a distributed system writes the hub messages it sends
// into one table of the shared SQL Server database and reads the rows the servers wrote (its own
// included), delivering each to the connections it holds itself.
using System.Text.Json;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace IntelliTect.AspNetCore.SignalR.SqlServer;

public class SqlServerOptions
{
    public string ConnectionString { get; set; }

    public string SchemaName { get; set; } = "SignalRCore";
}

public static class SqlServerSignalRServerBuilderExtensions
{
    public static ISignalRServerBuilder AddSqlServer(this ISignalRServerBuilder builder, string connectionString)
    {
        builder.Services.Configure<SqlServerOptions>(options => options.ConnectionString = connectionString);
        builder.Services.AddSingleton(typeof(HubLifetimeManager<>), typeof(SqlServerHubLifetimeManager<>));
        return builder;
    }
}

/// <summary>
/// Connections and groups stay with the server that holds the connection; only the sends travel
/// through the table, so each server delivers them to its own members.
/// </summary>
public sealed class SqlServerHubLifetimeManager<THub> : HubLifetimeManager<THub>, IDisposable where THub : Hub
{
    private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

    private readonly DefaultHubLifetimeManager<THub> local;
    private readonly ILogger logger;
    private readonly string connectionString;
    private readonly string table;
    private readonly CancellationTokenSource stopping = new();
    private readonly Task pollLoop;
    private readonly JsonSerializerOptions payloadOptions;
    private long lastId;

    public SqlServerHubLifetimeManager(IOptions<SqlServerOptions> options, IOptions<JsonHubProtocolOptions> protocolOptions,
        ILogger<DefaultHubLifetimeManager<THub>> logger)
    {
        this.logger = logger;
        // Arguments are written with the hub protocol's own JSON settings, so clients get them as a
        // direct send would give them.
        payloadOptions = protocolOptions.Value.PayloadSerializerOptions;
        local = new DefaultHubLifetimeManager<THub>(logger);
        connectionString = options.Value.ConnectionString;
        table = $"[{options.Value.SchemaName}].[Messages_{typeof(THub).Name}]";

        using (var connection = new SqlConnection(connectionString))
        {
            connection.Open();
            // Names come from the options and the hub type, not from callers; values go as parameters.
            Execute(connection,
                $"IF SCHEMA_ID('{options.Value.SchemaName}') IS NULL EXEC('CREATE SCHEMA [{options.Value.SchemaName}]');" +
                $"IF OBJECT_ID('{table}') IS NULL CREATE TABLE {table} (Id bigint IDENTITY PRIMARY KEY, Payload nvarchar(max) NOT NULL, InsertedOn datetime2 NOT NULL DEFAULT SYSUTCDATETIME());");
            using var max = new SqlCommand($"SELECT ISNULL(MAX(Id), 0) FROM {table}", connection);
            lastId = (long)max.ExecuteScalar();
        }

        pollLoop = Task.Run(PollAsync);
    }

    public override Task OnConnectedAsync(HubConnectionContext connection) => local.OnConnectedAsync(connection);

    public override Task OnDisconnectedAsync(HubConnectionContext connection) => local.OnDisconnectedAsync(connection);

    public override Task AddToGroupAsync(string connectionId, string groupName, CancellationToken cancellationToken = default) =>
        local.AddToGroupAsync(connectionId, groupName, cancellationToken);

    public override Task RemoveFromGroupAsync(string connectionId, string groupName, CancellationToken cancellationToken = default) =>
        local.RemoveFromGroupAsync(connectionId, groupName, cancellationToken);

    public override Task SendAllAsync(string methodName, object[] args, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "all", Method = methodName, Args = args }, cancellationToken);

    public override Task SendAllExceptAsync(string methodName, object[] args, IReadOnlyList<string> excludedConnectionIds, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "all", Method = methodName, Args = args, Excluded = excludedConnectionIds }, cancellationToken);

    public override Task SendConnectionAsync(string connectionId, string methodName, object[] args, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "connections", Method = methodName, Args = args, Targets = [connectionId] }, cancellationToken);

    public override Task SendConnectionsAsync(IReadOnlyList<string> connectionIds, string methodName, object[] args, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "connections", Method = methodName, Args = args, Targets = connectionIds }, cancellationToken);

    public override Task SendGroupAsync(string groupName, string methodName, object[] args, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "groups", Method = methodName, Args = args, Targets = [groupName] }, cancellationToken);

    public override Task SendGroupsAsync(IReadOnlyList<string> groupNames, string methodName, object[] args, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "groups", Method = methodName, Args = args, Targets = groupNames }, cancellationToken);

    public override Task SendGroupExceptAsync(string groupName, string methodName, object[] args, IReadOnlyList<string> excludedConnectionIds, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "groups", Method = methodName, Args = args, Targets = [groupName], Excluded = excludedConnectionIds }, cancellationToken);

    public override Task SendUserAsync(string userId, string methodName, object[] args, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "users", Method = methodName, Args = args, Targets = [userId] }, cancellationToken);

    public override Task SendUsersAsync(IReadOnlyList<string> userIds, string methodName, object[] args, CancellationToken cancellationToken = default) =>
        PublishAsync(new Message { Kind = "users", Method = methodName, Args = args, Targets = userIds }, cancellationToken);

    public void Dispose()
    {
        stopping.Cancel();
        try { pollLoop.Wait(TimeSpan.FromSeconds(5)); } catch (AggregateException) { }
        stopping.Dispose();
    }

    private async Task PublishAsync(Message message, CancellationToken cancellationToken)
    {
        await using var connection = new SqlConnection(connectionString);
        await connection.OpenAsync(cancellationToken);
        await using var insert = new SqlCommand($"INSERT INTO {table} (Payload) VALUES (@payload)", connection);
        insert.Parameters.AddWithValue("@payload", JsonSerializer.Serialize(message, payloadOptions));
        await insert.ExecuteNonQueryAsync(cancellationToken);
    }

    private async Task PollAsync()
    {
        while (!stopping.IsCancellationRequested)
        {
            try
            {
                await using var connection = new SqlConnection(connectionString);
                await connection.OpenAsync(stopping.Token);
                await using var select = new SqlCommand($"SELECT Id, Payload FROM {table} WHERE Id > @lastId ORDER BY Id", connection);
                select.Parameters.AddWithValue("@lastId", lastId);
                await using var reader = await select.ExecuteReaderAsync(stopping.Token);
                while (await reader.ReadAsync(stopping.Token))
                {
                    lastId = reader.GetInt64(0);
                    await DeliverAsync(JsonSerializer.Deserialize<Message>(reader.GetString(1), payloadOptions));
                }
            }
            catch (OperationCanceledException) when (stopping.IsCancellationRequested)
            {
                return;
            }
            catch (Exception e)
            {
                logger.LogError(e, "Reading the SignalR messages of {Table} failed.", table);
            }

            try { await Task.Delay(PollInterval, stopping.Token); } catch (OperationCanceledException) { return; }
        }
    }

    private Task DeliverAsync(Message message)
    {
        // The arguments arrive as JSON values, which the JSON hub protocol writes out unchanged.
        var args = message.Args ?? [];
        var excluded = message.Excluded ?? [];
        return message.Kind switch
        {
            "all" => local.SendAllExceptAsync(message.Method, args, excluded),
            "connections" => local.SendConnectionsAsync(message.Targets, message.Method, args),
            "groups" when excluded.Count > 0 => local.SendGroupExceptAsync(message.Targets[0], message.Method, args, excluded),
            "groups" => local.SendGroupsAsync(message.Targets, message.Method, args),
            "users" => local.SendUsersAsync(message.Targets, message.Method, args),
            _ => Task.CompletedTask,
        };
    }

    private static void Execute(SqlConnection connection, string sql)
    {
        using var command = new SqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    private sealed class Message
    {
        public string Kind { get; set; }
        public string Method { get; set; }
        public object[] Args { get; set; }
        public IReadOnlyList<string> Targets { get; set; }
        public IReadOnlyList<string> Excluded { get; set; }
    }
}
