/*
 * Reads queue data for one virtual host from the RabbitMQ management API, and a snapshot of
 * synchronization nodes and assignments from the database. Both are cached in IMemoryCache for ten
 * seconds. GetQueueAsync and GetQueueRatesAsync filter the cached queue list instead of making a
 * call per queue. GetSystemState starts three repository queries and the queue fetch together,
 * waits for all of them, and maps the entities into contracts. The combined result is cached under
 * a fixed key.
 */
using DomainServices.Contracts.Administration.SynchronizationConfiguration;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.RabbitMqManagement;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using System.Net.Http.Json;

namespace Services.Synchronization.RabbitMqManagement;


public sealed class RabbitMqManagementService : IRabbitMqManagementService
{
   

    /// <summary>
    /// Requests use relative paths, so this client needs a BaseAddress pointing at the management
    /// API; without one, GetAsync throws InvalidOperationException.
    /// </summary>
    private readonly HttpClient http;
    private readonly IMemoryCache cache;
    private readonly string vhost;
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SynchronizationSystemAssignment> synchronizationSystemAssignmentRepository;
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SynchronizationNodeLoad> synchronizationNodeLoadRepository;
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SynchronizationMasterClient> synchronizationMasterClientRepository;
    /// <summary>
    /// One lifetime for both the queue list and the system state, so either can be up to ten
    /// seconds stale.
    /// </summary>
    private static readonly TimeSpan CacheTtl = TimeSpan.FromSeconds(10);

    public RabbitMqManagementService(
        HttpClient http,
        IMemoryCache cache,
        ISynchronizationSettingsService settingService,
        Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SynchronizationSystemAssignment> synchronizationSystemAssignmentRepository,
        Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SynchronizationNodeLoad> synchronizationNodeLoadRepository,
        Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.SynchronizationMasterClient> synchronizationMasterClientRepository)
    {
        this.http = http;
        this.cache = cache;
        this.synchronizationMasterClientRepository = synchronizationMasterClientRepository;
        this.synchronizationNodeLoadRepository = synchronizationNodeLoadRepository;
        this.synchronizationSystemAssignmentRepository = synchronizationSystemAssignmentRepository;

        var queueBrokerConnectionSettings = settingService.GetSynchronizationQueueBrokerConnectionSettings();
        // Vhost ist Teil des Pfads: /api/queues/{vhost}
        // Leerer Vhost => Standard-Vhost "/"
        vhost = string.IsNullOrWhiteSpace(queueBrokerConnectionSettings.VirtualHost) ? "/" : queueBrokerConnectionSettings.VirtualHost;
    }

    /// <summary>
    /// Globale Queues einer VHost (/api/queues/{vhost})
    /// </summary>
    public async Task<IReadOnlyList<QueueInfo>> GetQueuesAsync(CancellationToken ct = default)
    {
        // The key includes the vhost, so services for different vhosts sharing one cache keep
        // separate lists.
        var cacheKey = $"rabbitmq:queues:{vhost}";
        if (cache.TryGetValue(cacheKey, out IReadOnlyList<QueueInfo>? cached) && cached is not null)
            return cached;

        // EscapeDataString turns the default vhost "/" into %2F, keeping it as a single path
        // segment instead of an extra slash.
        var vhostEsc = EscapePathSegment(vhost); // "/" -> %2F
        using var resp = await http.GetAsync($"/api/queues/{vhostEsc}", ct).ConfigureAwait(false);
        // A failed call throws with the status and response body. Nothing is cached, so the next
        // call tries again.
        if (!resp.IsSuccessStatusCode)
        {
            var body = await resp.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
            throw new HttpRequestException($"RabbitMQ Mgmt API call failed: {(int)resp.StatusCode} {resp.ReasonPhrase}. Body: {body}");
        }

        // A null JSON body becomes an empty list, which is cached like a real result.
        var queues = await resp.Content.ReadFromJsonAsync<List<QueueInfo>>(cancellationToken: ct).ConfigureAwait(false)
                     ?? new();

        cache.Set(cacheKey, queues, CacheTtl);
        return queues;
    }

    /// <summary>
    /// Einzelne Queue (/api/queues/{vhost}/{queue})
    /// </summary>
    public async Task<QueueInfo> GetQueueAsync(string queueName, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(queueName))
            throw new ArgumentException("Queue name is required.", nameof(queueName));

        // Statt die Einzelqueue abzufragen, holen wir die (gecachte) Liste
        // der VHost-Queues und filtern lokal.
        var queues = await GetQueuesAsync(ct).ConfigureAwait(false);
        // Matching is exact and case-sensitive. A queue created after the list was cached may be
        // reported missing for up to ten seconds.
        var q = queues.FirstOrDefault(x => x.Name == queueName);
        return q ?? throw new KeyNotFoundException($"Queue '{queueName}' not found in vhost '{vhost}'.");
    }

    /// <summary>
    /// Bequeme Ableitungen wie Publish/Deliver/Ack-Raten
    /// </summary>
    public async Task<QueueRates> GetQueueRatesAsync(string queueName, CancellationToken ct = default)
    {
        var q = await GetQueueAsync(queueName, ct).ConfigureAwait(false);
        // Unlike QueueInfo's convenience properties, this also carries the redeliver rate; any
        // missing stats become 0.
        var s = q.MessageStats;
        return new QueueRates
        {
            Queue = q.Name,
            VHost = q.VHost,
            PublishPerSec = s?.PublishDetails?.Rate ?? 0,
            DeliverPerSec = s?.DeliverGetDetails?.Rate ?? 0,
            AckPerSec = s?.AckDetails?.Rate ?? 0,
            RedeliverPerSec = s?.RedeliverDetails?.Rate ?? 0,
            Messages = q.Messages,
            Ready = q.MessagesReady,
            Unacked = q.MessagesUnacknowledged,
            Consumers = q.Consumers
        };
    }

    public async Task<SynchronizationSystemStateContract> GetSystemState(CancellationToken ct = default)
    {

        // This fixed key does not include the vhost, unlike the queue list key.
        if (cache.TryGetValue("sync:SystemState", out SynchronizationSystemStateContract? cached) && cached is not null)
            return cached;

        // Alle Abfragen starten parallel
        var assignmentsTask = synchronizationSystemAssignmentRepository
            .GetAll()
            .AsNoTracking()
            .ToListAsync(ct);

        // All four tasks are started before any is awaited, so the queries and the HTTP call
        // overlap.
        var masterNodesTask = synchronizationNodeLoadRepository
            .GetAll()
            .AsNoTracking()
            .ToListAsync(ct);

        var clientNodesTask = synchronizationMasterClientRepository
            .GetAll()
            .AsNoTracking()
            .ToListAsync(ct);

        var queuesTask = GetQueuesAsync(ct);

        // Auf alle Tasks warten
        await Task.WhenAll(assignmentsTask, masterNodesTask, clientNodesTask, queuesTask)
                  .ConfigureAwait(false);

        // Ergebnisse holen
        var assignments = await assignmentsTask.ConfigureAwait(false);
        // The tasks have already completed here, so these awaits only unwrap results. Any failure
        // has already been thrown by WhenAll.
        var masterNodes = await masterNodesTask.ConfigureAwait(false);
        var clientNodes = await clientNodesTask.ConfigureAwait(false);
        var info        = await queuesTask.ConfigureAwait(false);

        // Entity fields are renamed while mapping, for example ResponsibleNode to
        // ResponsibleMaster, Node to Master and CurrentLoad to Loads.
        var result = new SynchronizationSystemStateContract
        {
            ClientNodes = clientNodes.Select(c => new ClientNodeContract
            {
                Name = c.Name,
                ResponsibleMaster = c.ResponsibleNode,
                LastRabbitMQConnection = c.LastClientNotificationDate
            }).ToList(),
            MasterNodes = masterNodes.Select(c => new MasterNodeContract
            {
                Name = c.Name,
                LastRabbitMQConnection = c.LastRabbitMqConnection,
                LastDataBaseConnection = c.LastDatabaseConnection,
                Loads = c.CurrentLoad,
                IsPrimary = c.IsPrimaryNode
            }).ToList(),
            SystemAssignments = assignments.Select(c => new SystemAssignmentContract
            {
                ClientName = c.ClientName,
                Consume = c.Consume,
                Master = c.Node,

            }).ToList(),
            QueueInfos = info
        };

        // Caching happens only after every part has succeeded. QueueInfos is the same list
        // instance cached under the queue key.
        cache.Set("sync:SystemState", result, CacheTtl);

        return result;
    }

    /// <summary>
    /// Escapes a value for use as one URL path segment, including "/" and other reserved
    /// characters.
    /// </summary>
    private static string EscapePathSegment(string s) => Uri.EscapeDataString(s);
}
