/*
 * Keeps one RabbitMQ connection per process in static fields, shared by every instance, along with
 * a publish channel that has publisher confirmations and one consumer channel per queue. Queue and
 * exchange setup calls each open a short-lived channel of their own. A lock-free integer state
 * gates the work. Connect and delete run under ConnectionLock, and a failure while publishing or
 * consuming moves the state to Faulted; ShouldConnectionBeReset reports this so the caller can run
 * InitializeConnectionAsync again. Each received message goes to a strategy chosen by the
 * synchronization role in a fresh DI scope. The message is acked on success; otherwise it is
 * nacked without requeue and, unless it came from a session queue, republished to a nack header
 * exchange. Consumer channels that are removed are handed to a background loop that closes them
 * every 2.5 seconds.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Dto.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;
using DomainServices.Services.Synchronization.Helpers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Enums;

namespace DomainServices.Services.Synchronization.Internal
{

    /// <summary>
    /// All connection state lives in static fields, so creating several providers still gives one
    /// broker connection; the constructor's prefetch write is the only per-construction side
    /// effect, and it changes the shared value.
    /// </summary>
    public class AMQPTransportProvider : IMessageTransportProvider
    {
        /// <summary>
        /// Used to create a fresh scope whenever settings, the logger or a consumer strategy are
        /// needed, so no scoped service outlives a single call or delivery.
        /// </summary>
        private readonly IServiceProvider serviceProvider;

        /// <summary>
        /// Makes connect and delete run one at a time; the state transitions alone would not stop a
        /// forced reconnect from overlapping a teardown.
        /// </summary>
        private static readonly SemaphoreSlim ConnectionLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Cached across reconnects and set back to null by DeleteConnectionCoreAsync, so the next
        /// full reconnect reads the broker settings again.
        /// </summary>
        private static IConnectionFactory _connectionFactory;
        private static IConnection _connection;
        /// <summary>
        /// Set only from outside through SetIsRabbitConnectionReadyToUse; connecting and deleting
        /// never change it, but publishing, message counts, StopConsumingQueueAsync and
        /// ConsumeFromQueueAsync all require it to be true.
        /// </summary>
        private static bool _isConnectionReadyToUse = false;

        // Thread-safe dictionary to track active consumers
        private static readonly ConcurrentDictionary<string, ConsumerData> Consumers = new ConcurrentDictionary<string, ConsumerData>();
        /// <summary>
        /// Guards re-creation of _pubChannel inside EnsurePublishChannelAsync; the connect and
        /// delete paths replace the channel under ConnectionLock instead.
        /// </summary>
        private static readonly SemaphoreSlim PubChannelLock = new SemaphoreSlim(1, 1);
        private static IChannel _pubChannel;
        /// <summary>
        /// Overwritten by every constructor call; GetValue&lt;int&gt; yields 0 when the key is
        /// absent, and a prefetch of 0 means no limit in AMQP.
        /// </summary>
        private static int _prefetchCount = 1;

        /// <summary>
        /// Consumers taken out of Consumers are queued here so their channels get closed by the
        /// background loop, not on the caller's or the broker callback's thread.
        /// </summary>
        private static readonly ConcurrentQueue<ConsumerData> CleanupQueue = new ConcurrentQueue<ConsumerData>();
        /// <summary>
        /// Works as a run-once flag through Interlocked.Exchange: 0 until the first
        /// EnsureCleanupStarted call, then 1 for the life of the process.
        /// </summary>
        private static int CleanupStarted = 0;

        /// <summary>
        /// Stored as an int so Interlocked and Volatile can operate on it; always holds a
        /// ConnectionState value.
        /// </summary>
        private static int _state = (int)ConnectionState.Disconnected;

        /// <summary>
        /// Client name cached after the first nack in the client role, so later nacks skip the
        /// settings lookup.
        /// </summary>
        private static string clientName = string.Empty;

        private enum ConnectionState
        {
            Disconnected = 0,
            Connecting = 1,
            Connected = 2,
            Disconnecting = 3,
            Faulted = 4
        }

        /// <summary>
        /// Volatile read so a state written by another thread through Interlocked is seen without
        /// taking a lock.
        /// </summary>
        private static ConnectionState State
        {
            get => (ConnectionState)Volatile.Read(ref _state);
        }

        /// <summary>
        /// Unconditional write, used where the new state applies whatever the old one was, such as
        /// Faulted after a failure.
        /// </summary>
        private void SetState(ConnectionState s) => Interlocked.Exchange(ref _state, (int)s);

        /// <summary>
        /// Compare-and-swap that changes the state only if it still equals from. For example, with
        /// the state at Faulted, TryTransition(Disconnected, Connecting) returns false and leaves
        /// Faulted, while TryTransition(Faulted, Connecting) succeeds.
        /// </summary>
        private bool TryTransition(ConnectionState from, ConnectionState to) =>
            Interlocked.CompareExchange(ref _state, (int)to, (int)from) == (int)from;

        public AMQPTransportProvider(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            // The prefetch count comes from configuration key RabbitMQPrefetchCount and is later
            // passed to BasicQosAsync for each consumer channel.
            _prefetchCount = serviceProvider.GetRequiredService<IConfiguration>().GetValue<int>("RabbitMQPrefetchCount");
        }

        public async Task InitializeConnectionAsync(bool forceCloseConnection = false)
        {
            // The connection is reused when already Connected; forceCloseConnection tears it down
            // and builds a new one.
            await ConnectToRabbitBrokerAsync(forceCloseConnection);
        }

        /// <summary>
        /// Returns the shared confirm-enabled publish channel, re-creating it if it was closed. It
        /// uses a double-checked pattern so the usual case needs no lock.
        /// </summary>
        private async Task<IChannel> EnsurePublishChannelAsync()
        {
            // Throws InvalidOperationException when not connected; inside the publish lambdas this
            // lands in their catch, which marks Faulted and returns false.
            EnsureConnected();

            // fast path
            if (_pubChannel is { IsOpen: true }) return _pubChannel;

            await PubChannelLock.WaitAsync();
            try
            {
                // Checked again after taking the lock, because another caller may have re-created
                // the channel while this one was waiting.
                if (_pubChannel is { IsOpen: true }) return _pubChannel;

                // The old channel is closed at this point, so it is only disposed before being
                // replaced.
                _pubChannel?.Dispose();
                var options = new CreateChannelOptions(
                    publisherConfirmationsEnabled: true,
                    publisherConfirmationTrackingEnabled: true); // Needed for confirms
                _pubChannel = await _connection.CreateChannelAsync(options);
                return _pubChannel;
            }
            finally
            {
                PubChannelLock.Release();
            }
        }

        /// <summary>
        /// Starts, at most once per process, an endless background loop that closes and disposes
        /// channels queued in CleanupQueue.
        /// </summary>
        private static void EnsureCleanupStarted()
        {
            // Exchange returns the previous value: the first caller sees 0 and starts the loop,
            // and every later caller sees 1 and returns.
            if (Interlocked.Exchange(ref CleanupStarted, 1) == 1) return;
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    // Each pass drains the whole queue before sleeping.
                    while (CleanupQueue.TryDequeue(out var cons))
                    {
                        var ch = cons?.Channel;
                        if (ch is null) continue;
                        try
                        {
                            // An open channel is closed gracefully; if that throws, it is aborted.
                            // It is disposed in every case, and all exceptions are swallowed so
                            // one bad channel cannot end the loop.
                            if (ch.IsOpen)
                                await ch.CloseAsync().ConfigureAwait(false);
                        }
                        catch
                        {
                            try { await ch.AbortAsync().ConfigureAwait(false); } catch { }
                        }
                        finally
                        {
                            try { ch.Dispose(); } catch { }
                        }
                    }

                    // A removed consumer channel can therefore stay open for up to about 2.5
                    // seconds plus the time needed to drain the queue ahead of it.
                    await Task.Delay(2500).ConfigureAwait(false);
                }
            });
        }

        /// <summary>
        /// Runs under ConnectionLock. It moves the state to Connecting, rebuilds the connection and
        /// publish channel when needed, and ends in Connected, or in Faulted if any step throws.
        /// </summary>
        private async Task ConnectToRabbitBrokerAsync(bool forceClose = false)
        {
            await ConnectionLock.WaitAsync();

            try
            {
                // With the state already Connected and no forced close, nothing is done.
                if (State == ConnectionState.Connected && !forceClose)
                    return;

                // Connecting is allowed only from Disconnected, from Faulted, or from Connected
                // when forceClose is set; from Connecting or Disconnecting the method returns and
                // leaves the state unchanged.
                if (!TryTransition(ConnectionState.Disconnected, ConnectionState.Connecting) &&
                    !TryTransition(ConnectionState.Faulted, ConnectionState.Connecting) &&
                    !(forceClose && TryTransition(ConnectionState.Connected, ConnectionState.Connecting)))
                    return;

                // Coming from Faulted with the connection still open and no forced close, the
                // existing connection, publish channel and consumers are kept and only the state
                // returns to Connected.
                if (forceClose || _connection == null || !_connection.IsOpen)
                {
                    // Tears down consumers, the publish channel and the connection, and drops the
                    // factory, so the factory created next reads the current settings.
                    await DeleteConnectionCoreAsync();

                    _connectionFactory ??= CreateConnectionFactory();
                    _connection = await _connectionFactory.CreateConnectionAsync();

                    _pubChannel?.Dispose();
                    var options = new CreateChannelOptions(
                        publisherConfirmationsEnabled: true,
                        publisherConfirmationTrackingEnabled: true); // Needed for confirms
                    // The publish channel is created eagerly with confirmations on, so the first
                    // publish normally takes the fast path in EnsurePublishChannelAsync.
                    _pubChannel = await _connection.CreateChannelAsync(options);
                }

                EnsureCleanupStarted();

                SetState(ConnectionState.Connected);
            }
            catch
            {
                // Every exception, whether from the settings lookup or an unreachable broker, is
                // swallowed here; callers learn of it only through the Faulted state, for example
                // via ShouldConnectionBeReset.
                SetState(ConnectionState.Faulted);
            }
            finally
            {
                ConnectionLock.Release();
            }
        }

        /// <summary>
        /// The state moves to Disconnecting before the lock is taken; from Disconnected or
        /// Disconnecting the call returns at once. The method ends in Disconnected even when
        /// teardown throws.
        /// </summary>
        public async Task DeleteConnectionAsync()
        {
            // allow from Connected, Faulted or Connecting
            if (!TryTransition(ConnectionState.Connected, ConnectionState.Disconnecting) &&
                !TryTransition(ConnectionState.Faulted, ConnectionState.Disconnecting) &&
                !TryTransition(ConnectionState.Connecting, ConnectionState.Disconnecting))
                return;

            await ConnectionLock.WaitAsync();
            try
            {
                await DeleteConnectionCoreAsync();
                SetState(ConnectionState.Disconnected);
            }
            catch
            {
                SetState(ConnectionState.Disconnected);
            }
            finally
            {
                ConnectionLock.Release();
            }
        }

        /// <summary>
        /// Must run while ConnectionLock is held. It closes the consumer channels first, then the
        /// publish channel, then the connection, and swallows each step's exceptions so the
        /// remaining steps still run.
        /// </summary>
        private async Task DeleteConnectionCoreAsync()
        {
            // Stop all consumers
            foreach (var kv in Consumers.ToList())
            {
                try
                {
                    // Each consumer tag is cancelled before its channel is closed.
                    foreach (var tag in kv.Value.Consumer.ConsumerTags)
                        await kv.Value.Channel.BasicCancelAsync(tag);
                }
                catch { }
                try
                {
                    await kv.Value.Channel.CloseAsync();
                    kv.Value.Channel.Dispose();
                }
                catch { }
                // The entry is removed even when cancelling or closing failed, so a later
                // ConsumeFromQueueAsync can register the queue again.
                Consumers.TryRemove(kv.Key, out _);
            }


            // Close publish channel
            try
            {
                if (_pubChannel != null)
                {
                    try
                    {
                        await _pubChannel.CloseAsync();
                    }
                    catch
                    {

                    }
                    
                    _pubChannel.Dispose();
                    _pubChannel = null;
                }
            }
            catch
            {

            }

            // Close connection
            if (_connection != null)
            {
                try
                {
                    await _connection.CloseAsync();
                }
                catch
                {

                }
                _connection.Dispose();
                _connection = null;
            }

            // The next ConnectToRabbitBrokerAsync builds a new factory from the settings service.
            _connectionFactory = null;
        }

        private void EnsureConnected()
        {
            // Both conditions are required, because the state can still say Connected after the
            // socket has dropped.
            if (State != ConnectionState.Connected || _connection is not { IsOpen: true })
                throw new InvalidOperationException("No open AMQP connection.");
        }

        /// <summary>
        /// Runs func only when connected and marked ready; otherwise it returns default(T) without
        /// running it, which is false for bool and 0 for int. An exception escaping func sets
        /// Faulted and is rethrown.
        /// </summary>
        private async Task<T> ExecuteIfConnectedAsync<T>(Func<Task<T>> func)
        {
            // quick snapshot checks to avoid races with resets
            if (State != ConnectionState.Connected || _connection?.IsOpen != true || !_isConnectionReadyToUse)
                return default;

            try
            {
                return await func();
            }
            catch
            {
                SetState(ConnectionState.Faulted);
                throw;
            }
        }

        /// <summary>
        /// Same gate as the generic overload for actions with no result: it skips the action
        /// silently, and on an exception it sets Faulted and rethrows.
        /// </summary>
        private async Task ExecuteIfConnectedAsync(Func<Task> action)
        {
            if (State != ConnectionState.Connected || _connection?.IsOpen != true || !_isConnectionReadyToUse)
                return;

            try
            {
                await action();
            }
            catch
            {
                SetState(ConnectionState.Faulted);
                throw;
            }
        }

        /// <summary>
        /// Builds a factory from the given settings or, when none are passed, from the stored
        /// synchronization settings. Automatic recovery is off, so reconnection happens only
        /// through this class's state handling.
        /// </summary>
        private IConnectionFactory CreateConnectionFactory(QueueBrokerConnectionSettings settings = null)
        {
            using (var scope = serviceProvider.CreateScope())
            {
                settings ??= scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>().GetSynchronizationQueueBrokerConnectionSettings();
                var connectionFactory = new ConnectionFactory
                {
                    UserName = settings.Username,
                    Password = settings.Password,
                    HostName = settings.Url,
                    RequestedConnectionTimeout = TimeSpan.FromSeconds(30),
                    RequestedHeartbeat = TimeSpan.FromSeconds(30),
                    AutomaticRecoveryEnabled = false,
                    HandshakeContinuationTimeout = TimeSpan.FromSeconds(30),
                    ContinuationTimeout = TimeSpan.FromSeconds(120)
                };

                // An empty virtual host leaves the client library's default in place.
                if (!string.IsNullOrEmpty(settings.VirtualHost))
                    connectionFactory.VirtualHost = settings.VirtualHost;

                if (settings.Port.HasValue)
                    connectionFactory.Port = settings.Port.Value;

                // With any encryption mode other than NoEncryption, SslPort must have a value, and
                // it replaces any Port set above.
                if (settings.ConnectionEncryptionMode != ConnectionEncryptionModeEnum.NoEncryption)
                {
                    connectionFactory.Port = settings.SslPort.Value;

                    connectionFactory.Ssl = new SslOption
                    {
                        Enabled = true,
                        CertPath = settings.SslCertificatePath,
                        CertPassphrase = string.IsNullOrEmpty(settings.SslCertificatePath) ? null : settings.SslCertificatePassword,
                        ServerName = settings.SslCertificateServerName
                    };
                }

                return connectionFactory;
            }
        }

        private byte[] SerializeMessage<T>(QueueMessage<T> message) where T : class
        {
            // The whole QueueMessage envelope is serialized with Newtonsoft.Json and sent as UTF-8
            // bytes.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
        }

        public bool ShouldConnectionBeReset() =>
            State == ConnectionState.Faulted || _connection is not { IsOpen: true };

        public bool IsRabbitConnecting() => State == ConnectionState.Connecting;

        public void SetIsRabbitConnectionReadyToUse(bool isRabbitConnectionReadyToUse)
        {
            _isConnectionReadyToUse = isRabbitConnectionReadyToUse;
        }
        public bool IsRabbitConnectionReadyToUse()
        {
            return _isConnectionReadyToUse;
        }

        /// <summary>
        /// Unlike the publish and consume paths, this ignores the ready-to-use flag.
        /// </summary>
        public bool IsRabbitConnectionAvailable()
        {
            return State == ConnectionState.Connected && _connection?.IsOpen == true;
        }

        /// <summary>
        /// Opens a fresh channel for one operation and closes and disposes it even if the work
        /// throws. Errors from closing are ignored, while errors from the work propagate. Without
        /// an open connection EnsureConnected throws, and the state is not changed.
        /// </summary>
        private async Task<T> WithTempChannelAsync<T>(Func<IChannel, Task<T>> work)
        {
            IChannel ch = null;
            try
            {
                EnsureConnected();
                ch = await _connection.CreateChannelAsync();
                return await work(ch).ConfigureAwait(false);
            }
            finally
            {
                if (ch != null)
                {
                    try { await ch.CloseAsync().ConfigureAwait(false); } catch { /* ignore */ }
                    ch.Dispose();
                }
            }
        }

        /// <summary>
        /// Same as the generic overload, for work that returns no value.
        /// </summary>
        private async Task WithTempChannelAsync(Func<IChannel, Task> work)
        {
            IChannel ch = null;
            try
            {
                EnsureConnected();
                ch = await _connection.CreateChannelAsync();
                await work(ch).ConfigureAwait(false);
            }
            finally
            {
                if (ch != null)
                {
                    try { await ch.CloseAsync().ConfigureAwait(false); } catch { /* ignore */ }
                    ch.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns false when the gate skips the call (not connected or not ready) or when
        /// publishing fails; a failure also sets Faulted and is logged. Cancellation after 40
        /// seconds surfaces as an exception and takes the same path.
        /// </summary>
        public Task<bool> PublishMessageAsync<T>(string exchange, string routingKey, QueueMessage<T> message, List<string> headers) where T : class
        {
            return ExecuteIfConnectedAsync(async () =>
            {
                try
                {
                    var ch = await EnsurePublishChannelAsync();

                    // Persistent marks the message for storage on durable queues; the header
                    // entries are what header exchanges route on.
                    var props = new BasicProperties
                    {
                        Persistent = true,
                        Headers = CreateHeaderDictionary(headers)
                    };

                    using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(40));
                    await ch.BasicPublishAsync(
                        exchange: exchange,
                        routingKey: routingKey,
                        mandatory: false,
                        basicProperties: props,
                        body: SerializeMessage(message),
                        cancellationToken: cts.Token
                    );
                    return true;
                }
                catch (Exception ex)
                {
                    SetState(ConnectionState.Faulted);
                    await LogErrorAsync(ex);
                    return false;
                }
            });
        }


        /// <summary>
        /// Publishes a raw string without the JSON envelope, with a 10-second timeout; otherwise it
        /// behaves like PublishMessageAsync, including returning false when skipped or failed.
        /// </summary>
        public Task<bool> PublishBaseMessageAsync(string exchange, string routingKey, string message, List<string> headers)
        {
            return ExecuteIfConnectedAsync(async () =>
            {
                try
                {
                    var ch = await EnsurePublishChannelAsync();

                    var props = new BasicProperties
                    {
                        Persistent = true,
                        Headers = CreateHeaderDictionary(headers)
                    };

                    using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                    await ch.BasicPublishAsync(
                        exchange: exchange,
                        routingKey: routingKey,
                        mandatory: false,
                        basicProperties: props,
                        body: Encoding.UTF8.GetBytes(message),
                        cancellationToken: cts.Token
                    );
                    return true;
                }
                catch (Exception ex)
                {
                    await LogErrorAsync(ex);
                    SetState(ConnectionState.Faulted);
                    return false;
                }
            });
        }

        /// <summary>
        /// Turns header names into AMQP headers whose values are all the string true. For example,
        /// ["a","b","a"] gives {a:"true", b:"true"}, and null or an empty list gives null, meaning
        /// no headers.
        /// </summary>
        private static IDictionary<string, object> CreateHeaderDictionary(List<string> headers)
        {
            if (headers == null || headers.Count == 0) return null;
            // Distinct keeps ToDictionary from throwing on duplicate names; the comparison is
            // ordinal, so "A" and "a" remain separate keys.
            return headers.Distinct(StringComparer.Ordinal)
                          .ToDictionary(k => k, _ => (object)"true");
        }

        /// <summary>
        /// Declares a durable, non-exclusive queue in lazy mode. With limited set it caps the queue
        /// at numberOfMessages, 250 by default, and singleConsumer lets only one consumer receive
        /// at a time. The broker rejects redeclaring an existing queue with different arguments,
        /// and that exception propagates.
        /// </summary>
        public async Task CreateQueueAsync(string name, bool limited = false, bool singleConsumer = false, int numberOfMessages = 250)
        {
            var args = new Dictionary<string, object>();
            if (limited) args["x-max-length"] = numberOfMessages;
            if (singleConsumer) args["x-single-active-consumer"] = true;
            args["x-queue-mode"] = "lazy";

            await WithTempChannelAsync(ch =>
                ch.QueueDeclareAsync(queue: name, durable: true, exclusive: false, autoDelete: false, arguments: args));
        }

        public async Task DeleteQueueAsync(string name)
        {
            // Deletes the queue even if it has consumers or messages.
            await WithTempChannelAsync(ch =>
                ch.QueueDeleteAsync(queue: name, ifUnused: false, ifEmpty: false));
        }

        public async Task BindQueueAsync(string queue, string exchange)
        {
            // Binds with an empty key; on a topic exchange such a binding matches only messages
            // published with an empty routing key.
            await WithTempChannelAsync(ch =>
                ch.QueueBindAsync(queue: queue, exchange: exchange, routingKey: ""));
        }

        public async Task UnbindQueueAsync(string queue, string exchange)
        {
            await WithTempChannelAsync(ch =>
                ch.QueueUnbindAsync(queue: queue, exchange: exchange, routingKey: ""));
        }

        public async Task CreateExchangeAsync(string name, bool autoDelete = true)
        {
            // Durable topic exchange; with autoDelete, the broker removes it once its last binding
            // is removed.
            await WithTempChannelAsync(ch =>
                ch.ExchangeDeclareAsync(exchange: name, type: ExchangeType.Topic, durable: true, autoDelete: autoDelete));
        }

        public async Task CreateHeaderExchangeAsync(string name, bool autoDelete = true)
        {
            // Durable headers exchange, matched against bindings made by
            // BindQueueToHeaderExchangeAsync.
            await WithTempChannelAsync(ch =>
                ch.ExchangeDeclareAsync(exchange: name, type: ExchangeType.Headers, durable: true, autoDelete: autoDelete));
        }

        public async Task DeleteExchangeAsync(string name)
        {
            // Deletes the exchange even while queues are bound to it.
            await WithTempChannelAsync(ch =>
                ch.ExchangeDeleteAsync(exchange: name, ifUnused: false)
            );
        }

        /// <summary>
        /// Returns the broker's message count for the queue through a temporary channel, or 0 when
        /// the gate skips the call; the unsigned count is cast to int.
        /// </summary>
        public async Task<int> GetMessageCountAsync(string queue)
        {
            return await this.ExecuteIfConnectedAsync(async () =>
            {
                return await WithTempChannelAsync(async ch => (int)await ch.MessageCountAsync(queue));
            });
        }

        /// <summary>
        /// Starts one manual-ack consumer per queue name on its own channel. It returns silently
        /// when not connected or ready, or when the queue already has a consumer. Any setup failure
        /// sets Faulted instead of throwing.
        /// </summary>
        public async Task ConsumeFromQueueAsync(string queueName)
        {
            try
            {
                if (State != ConnectionState.Connected || !_isConnectionReadyToUse || _connection == null || !_connection.IsOpen)
                    return;

                if (Consumers.ContainsKey(queueName))
                    return;

                var disposable = await _connection.CreateChannelAsync();
                var channel = disposable;

                // The prefetch applies to this consumer only (global false); with a value of 1,
                // the broker sends the next message only after the previous one is acked or
                // nacked.
                await channel.BasicQosAsync(0, (ushort)_prefetchCount, false);

                var consumer = new AsyncEventingBasicConsumer(channel);
                // Each delivery gets its own DI scope, so the strategy and its dependencies are
                // resolved fresh per message.
                consumer.ReceivedAsync += async (sender, ea) =>
                {
                    using (var scope = serviceProvider.CreateScope())
                    {
                        var logger = scope.ServiceProvider.GetRequiredService<ILogger>();
                        var settingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();

                        var msg = Encoding.UTF8.GetString(ea.Body.ToArray());
                        var message = new ConsumableMessage(msg);

                        try
                        {
                            // The role is read per message, so a role change takes effect from the
                            // next delivery.
                            var role = settingsService.GetSynchronizationRole();

                            // An unknown role throws here and is handled by the catch below, which
                            // nacks the message.
                            IEventConsumerStrategy strategy = role switch
                            {
                                SynchronizationRoleEnum.Client => scope.ServiceProvider.GetRequiredService<ISynchronizationClientEventConsumerStrategy>(),
                                SynchronizationRoleEnum.Master => scope.ServiceProvider.GetRequiredService<ISynchronizationMasterEventConsumerStrategy>(),
                                _ => throw new InvalidOperationException("Unsupported role")
                            };


                            var handleFunc = strategy.GetConsumingFunction();
                            var result = await handleFunc(message, queueName);

                            if (result)
                            {
                                // A true result acks only this delivery, since multiple is false.
                                await channel.BasicAckAsync(ea.DeliveryTag, false);
                            }
                            else
                            {
                                // Nacked with requeue false, so the broker does not redeliver it
                                // to this queue.
                                await channel.BasicNackAsync(ea.DeliveryTag, false, false);

                                if (!queueName.Contains("session")) // skip forwarding session messages to the nack exchange
                                    await SendMessageToNackAsync(queueName,msg);

                            }

                        }
                        catch (Exception ex)
                        {
                            // The exception path also nacks without requeue; it forwards the
                            // message and logs the exception only for non-session queues.
                            await channel.BasicNackAsync(ea.DeliveryTag, false, false);

                            if (!queueName.Contains("session")) // skip forwarding session messages to the nack exchange
                            {
                                await SendMessageToNackAsync(queueName,msg);
                                logger.SyncInfo($"Exception during processing message: {ex}. Message: {message.Body}");
                            }

                        }
                    }
                };

                // Fires when the consumer is cancelled, whether by BasicCancel or by the broker.
                // It drops the entry and queues the channel for cleanup, so ConsumeFromQueueAsync
                // can start the queue again.
                consumer.UnregisteredAsync += async (sender, ea) =>
                {
                    if (Consumers.TryRemove(queueName, out var data))
                    {
                        CleanupQueue.Enqueue(data);
                    }
                    await Task.CompletedTask.ConfigureAwait(false);
                };

                // Start consuming
                await channel.BasicConsumeAsync(
                        queue: queueName,
                        autoAck: false,
                        consumer: consumer,
                        cancellationToken: CancellationToken.None);


                // The entry is added only after BasicConsumeAsync succeeds; until then ContainsKey
                // does not see the queue.
                Consumers[queueName] = new ConsumerData
                {
                    Channel = channel,
                    Consumer = consumer
                };
            }
            catch
            {
                SetState(ConnectionState.Faulted);
            }
        }

        /// <summary>
        /// Only when connected and ready, it removes the queue's consumer and queues its channel;
        /// the background loop closes that channel, which ends the consumer, within about one
        /// 2.5-second pass.
        /// </summary>
        public async Task StopConsumingQueueAsync(string queueName)
        {
            await ExecuteIfConnectedAsync(async () =>
            {
                if (Consumers.TryRemove(queueName, out var data))
                {
                    // hand off for async cleanup (no close calls on callback thread)
                    CleanupQueue.Enqueue(data);
                }
                await Task.CompletedTask.ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Republishes a failed message to a nack header exchange. In the client role it sends to
        /// the clients' exchange with the own client name as the header. In any other role it sends
        /// to the master's exchange with the client name taken from the queue name. Failures are
        /// logged and never thrown.
        /// </summary>
        private async Task SendMessageToNackAsync(string queueName, string message)
        {
            using (var scope = serviceProvider.CreateScope())
            {
                var settingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();

                var role = settingsService.GetSynchronizationRole();
                var logger = scope.ServiceProvider.GetRequiredService<ILogger>();

                string nackEx = "";
                List<string> headers = new List<string>();
                if (role == SynchronizationRoleEnum.Client)
                {
                    if (string.IsNullOrEmpty(clientName))
                        clientName = settingsService.GetSynchronizationClientInfo().ClientName;

                    nackEx = SynchronizationNamingHelper.GetClientsNackHeaderExchangeName();
                    headers.Add(clientName);
                }
                else
                {
                    string name = SynchronizationNamingHelper.GetClientNameFromQueueName(queueName);
                    nackEx = SynchronizationNamingHelper.GetMasterNackHeaderExchangeName();
                    headers.Add(name);
                }

                try
                {
                    var sent = await PublishBaseMessageAsync(nackEx, "", message, headers);
                    // A false result also covers the case where publishing was skipped because the
                    // connection was not connected or ready.
                    if (!sent)
                        logger.Error(new InvalidOperationException("Message was not published to the Nack exchange."), "Error while sending message to Nack: " + message);
                }
                catch (Exception e)
                {
                    logger.Error(e, "Error while sending message to Nack: " + message);

                }
            }
        }
        /// <summary>
        /// Logs the exception with an empty message through a logger from a fresh scope; it
        /// completes synchronously.
        /// </summary>
        private async Task LogErrorAsync(Exception ex)
        {
            using (var scope = serviceProvider.CreateScope())
            {
                var logger = scope.ServiceProvider.GetRequiredService<ILogger>();
                logger.Error(ex, "");
                await Task.CompletedTask;
            }
        }

        public async Task<bool> ValidateConnectionSettings(QueueBrokerConnectionSettings rabbitSettings, bool ignoreExistingConnection)
        {
            // With ignoreExistingConnection false and a live shared connection, the settings are
            // not tested at all.
            if (!ignoreExistingConnection && IsRabbitConnectionAvailable())
            {
                return true;
            }

            // Errors raised while building the factory occur outside the try and propagate; a null
            // rabbitSettings uses the stored settings.
            IConnectionFactory rabbitConnectionFactory = CreateConnectionFactory(rabbitSettings);
            IConnection rabbitConnection = null;
            IChannel rabbitChannel = null;

            try
            {
                // A separate throwaway connection and channel are opened, so the shared connection
                // and state are never changed; both are closed and disposed in the finally block.
                rabbitConnection = await rabbitConnectionFactory.CreateConnectionAsync();

                if (!rabbitConnection.IsOpen)
                {
                    return false;
                }

                rabbitChannel = await rabbitConnection.CreateChannelAsync();

                if (!rabbitChannel.IsOpen)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                await LogErrorAsync(ex);
                return false;
            }
            finally
            {
                try
                {
                    await rabbitChannel?.CloseAsync();
                }
                catch
                {

                }
                rabbitChannel?.Dispose();

                try
                {
                    await rabbitConnection?.CloseAsync();
                }
                catch
                {

                }
                rabbitConnection?.Dispose();
            }
        }

        /// <summary>
        /// The arguments are built the same way as in BindQueueToHeaderExchangeAsync, because the
        /// broker removes a binding only when the arguments match. For example, ["c1","c2"] gives
        /// {x-match:any, c1:"true", c2:"true"}.
        /// </summary>
        public async Task UnbindQueueFromHeaderExchangeAsync(string queueName, string exchangeName, List<string> headers)
        {
            await WithTempChannelAsync(async ch =>
            {
                var args = new Dictionary<string, object> { { "x-match", "any" } };
                foreach (var header in headers)
                {
                    args[header] = "true";
                }

                await ch.QueueUnbindAsync(queueName, exchangeName, "", args);
            });
        }

        /// <summary>
        /// With x-match any, a message is routed to the queue if any one listed header is present
        /// with the value true, which is the shape CreateHeaderDictionary produces when publishing.
        /// </summary>
        public async Task BindQueueToHeaderExchangeAsync(string queueName, string exchangeName, List<string> headers)
        {
            await WithTempChannelAsync(async ch =>
            {
                var args = new Dictionary<string, object> { { "x-match", "any" } };
                foreach (var header in headers)
                {
                    args[header] = "true";
                }

                await ch.QueueBindAsync(queueName, exchangeName, "", args);
            });
        }
    }
}
