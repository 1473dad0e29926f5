/*
 * Runs a STOMP 1.2 client over a WebSocket to talk to a message broker, so that messages can be
 * consumed from queues and published to exchanges. InitializeConnectionAsync builds the socket,
 * and the broker's CONNECTED reply then sets the heartbeat timers and the ACK thread going and
 * moves the shared state to Connected. Consuming and publishing do nothing until that state is
 * reached. Each inbound MESSAGE frame goes to a consumer strategy chosen by synchronization role,
 * and its outcome is queued as an ACK or NACK that a background thread sends. The queue and
 * exchange management members do nothing over this transport.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Security;
using System.Security.Authentication;
using Common.Enums;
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
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Channels;
using Common;
using WebSocketSharp;
using WebSocketSharp.Net;
using WebSocket = WebSocketSharp.WebSocket;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Synchronization.Internal
{
    /// <summary>
    /// The socket, the subscription map, the connection state, the prefetch count and the cached
    /// client name are static, so all instances share them. The heartbeat timers, the ACK queue and
    /// the ACK thread belong to each instance.
    /// </summary>
    public class STOMPTransportProvider : IMessageTransportProvider
    {
        private readonly IServiceProvider serviceProvider;
        /// <summary>
        /// The one socket that all instances use. CreateNewConnection replaces it, and publishing,
        /// consuming, the timers and the ACK thread read it without taking a lock.
        /// </summary>
        private static WebSocket _webSocket;
        /// <summary>
        /// Maps a queue name to its subscription id, which is "sub-" plus the queue name. Every
        /// CloseInternal empties it, so queues are subscribed again after a reconnect.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> _subscriptions = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Serializes InitializeConnectionAsync, so only one caller at a time can build a socket.
        /// </summary>
        private static readonly SemaphoreSlim _connectionLock = new SemaphoreSlim(1, 1);
        private static readonly SemaphoreSlim _deleteLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Lets the main OnMessage handler process one inbound frame at a time, even though it is
        /// an async lambda that can be entered concurrently.
        /// </summary>
        private static readonly SemaphoreSlim _handleMessageLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The ConnectionState is kept as an int so that Interlocked can swap it and
        /// compare-exchange it; State reads it with Volatile.Read.
        /// </summary>
        private static int _state = (int)ConnectionState.Disconnected;
        private static ConnectionState State => (ConnectionState)Volatile.Read(ref _state);
        /// <summary>
        /// Only the two public accessors below set and read this flag; nothing else in this class
        /// checks it.
        /// </summary>
        private static bool _isConnectionReadyToUse = false;
        /// <summary>
        /// Filled in by the constructor from "RabbitMQPrefetchCount", which gives 0 if the key is
        /// missing, and sent in every SUBSCRIBE frame.
        /// </summary>
        private static int _prefetchCount = 1;
        /// <summary>
        /// Filled in the first time a client-role NACK is forwarded, then reused on later calls.
        /// </summary>
        private static string clientName = string.Empty;
        private Timer? _hbSendTimer;
        private Timer? _hbWatchTimer;
        /// <summary>
        /// UTC ticks of the most recent inbound data. OnMessage writes it and the watch timer reads
        /// it, each on its own thread, so both go through Interlocked.
        /// </summary>
        private long _lastReceiveUtcTicks;
        /// <summary>
        /// The client's side of the heart-beat header sent in CONNECT: the first value is how often
        /// it can send, the second how often it wants to receive.
        /// </summary>
        private int _clientSendMs = 10000;
        private int _clientRecvMs = 10000;
        /// <summary>
        /// The server's pair, taken from the CONNECTED heart-beat header; both are 0 when that
        /// header is missing or cannot be parsed.
        /// </summary>
        private int _serverSendMs = 0;
        private int _serverRecvMs = 0;
        /// <summary>
        /// The intervals that come out of MaxPositive; a value of 0 means the matching timer is not
        /// started.
        /// </summary>
        private int _negotiatedSendMs = 0;
        private int _negotiatedRecvMs = 0;
        /// <summary>
        /// Extra time allowed past the negotiated receive interval before the watch timer decides
        /// the connection is dead.
        /// </summary>
        private const int HeartbeatSkewMs = 500;
        /// <summary>
        /// Outcomes waiting to be sent by AckLoop; Negative set to true means a NACK is sent rather
        /// than an ACK.
        /// </summary>
        private readonly ConcurrentQueue<(string MessageId, string SubscriptionId, bool Negative)> _ackQueue = new();
        /// <summary>
        /// An auto-reset signal that wakes AckLoop when an item is queued or when the sender is
        /// stopped.
        /// </summary>
        private readonly AutoResetEvent _ackSignal = new(false);
        private Thread? _ackThread;
        /// <summary>
        /// Volatile so that AckLoop sees a stop request without any lock.
        /// </summary>
        private volatile bool _ackRunning;


        public STOMPTransportProvider(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            // The prefetch count is static, so building any instance overwrites it for every
            // instance.
            _prefetchCount = serviceProvider.GetRequiredService<IConfiguration>().GetValue<int>("RabbitMQPrefetchCount");
        }

        /// <summary>
        /// Over wss the broker's certificate is accepted only when it validates without errors.
        /// </summary>
        private static bool IsBrokerCertificateValid(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) => errors == SslPolicyErrors.None;

        /// <summary>
        /// Replaces the state unconditionally, whatever the current value is.
        /// </summary>
        private void SetState(ConnectionState s) => Interlocked.Exchange(ref _state, (int)s);
        /// <summary>
        /// Succeeds only when the current state equals from. If two callers both try Disconnected
        /// to Connecting, only the first gets true.
        /// </summary>
        private bool TryTransition(ConnectionState from, ConnectionState to) => Interlocked.CompareExchange(ref _state, (int)to, (int)from) == (int)from;

        public bool IsRabbitConnecting()
        {
            return State == ConnectionState.Connecting;
        }

        public void SetIsRabbitConnectionReadyToUse(bool isRabbitConnectionReadyToUse)
        {
            _isConnectionReadyToUse = isRabbitConnectionReadyToUse;
        }

        public bool IsRabbitConnectionReadyToUse()
        {
            return _isConnectionReadyToUse;
        }

        /// <summary>
        /// Faulted is set by a socket error, an unclean close, a STOMP ERROR frame, a failed
        /// publish or subscribe, or an exception during initialization.
        /// </summary>
        public bool ShouldConnectionBeReset() => State == ConnectionState.Faulted;

        /// <summary>
        /// Probes the given settings with a throwaway socket and never touches the shared socket or
        /// the shared state. Any exception, such as an unreadable certificate file or a failed
        /// Connect, gives false.
        /// </summary>
        public async Task<bool> ValidateConnectionSettings(QueueBrokerConnectionSettings settings, bool ignoreExistingConnection)
        {
            try
            {
                using var scope = serviceProvider.CreateScope();
                WebSocket? tempSocket = null;

                if (settings.ConnectionEncryptionMode == ConnectionEncryptionModeEnum.ServerAndApplicationCertificate)
                {
                    tempSocket = new WebSocket($"wss://{settings.Url}:{settings.SslPort}{settings.VirtualHost}", Array.Empty<string>());
                    // Only TLS 1.2 and 1.3 are allowed. In this mode a client certificate is also
                    // loaded from the configured path and password and presented to the broker.
                    tempSocket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13;
                    tempSocket.SslConfiguration.ServerCertificateValidationCallback = IsBrokerCertificateValid;
                    tempSocket.SslConfiguration.ClientCertificates.Add(new X509Certificate2(settings.SslCertificatePath!, settings.SslCertificatePassword));
                }
                else if (settings.ConnectionEncryptionMode == ConnectionEncryptionModeEnum.ServerCertificate)
                {
                    tempSocket = new WebSocket($"wss://{settings.Url}:{settings.SslPort}{settings.VirtualHost}", Array.Empty<string>());
                    tempSocket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13;
                    tempSocket.SslConfiguration.ServerCertificateValidationCallback = IsBrokerCertificateValid;
                }
                else
                {
                    tempSocket = new WebSocket($"ws://{settings.Url}:{settings.Port}{settings.VirtualHost}", Array.Empty<string>());
                }

                // The proxy is set before Connect so that the handshake itself goes through it.
                ApplyForwardProxy(tempSocket, settings);

                var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

                // Success is reported as soon as the socket opens and CONNECT is sent. The
                // broker's CONNECTED or ERROR reply is not awaited, so wrong credentials can still
                // give true.
                tempSocket.OnOpen += (s, e) =>
                {
                    var frame = StompFrameBuilder.BuildFrame("CONNECT", new Dictionary<string, string>
                        {
                            { "accept-version", "1.2" }, { "host", "/" },
                            { "login", settings.Username ?? "" },
                            { "passcode", settings.Password ?? "" }, { "heart-beat", $"{_clientSendMs},{_clientRecvMs}" }
                        });
                    tempSocket.Send(frame);
                    tcs.TrySetResult(true);
                };

                // TrySetResult lets whichever event comes first decide the result; any later event
                // has no effect.
                tempSocket.OnError += (s, e) => { tcs.TrySetResult(false); };
                tempSocket.Connect();
                
                // If neither event fires within two seconds, the delay task wins and the result is
                // false.
                var success = await Task.WhenAny(tcs.Task, Task.Delay(TimeSpan.FromSeconds(2))).ConfigureAwait(false) == tcs.Task && tcs.Task.Result;
                // The probe socket is closed whatever the result.
                tempSocket.Close();
                
                return success; 
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns at once when already Connected, unless forceCloseConnection is set. On success
        /// the state stays Connecting until the CONNECTED frame is handled in OnMessage.
        /// </summary>
        public async Task InitializeConnectionAsync(bool forceCloseConnection = false)
        {
            await _connectionLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (State == ConnectionState.Connected && !forceCloseConnection) return;

                var wasFaulted = false;
                // The allowed starting states are tried in turn: Disconnected, then Faulted, then
                // Connected (only when forced). A caller that finds Connecting or Disposing
                // matches none of them and returns without doing anything.
                if (!TryTransition(ConnectionState.Disconnected, ConnectionState.Connecting) &&
                    !(wasFaulted = TryTransition(ConnectionState.Faulted, ConnectionState.Connecting)) &&
                    !(forceCloseConnection && TryTransition(ConnectionState.Connected, ConnectionState.Connecting)))
                    return;

                // The old socket is torn down only after the state has moved to Connecting, so
                // concurrent callers see Connecting and do not start a second connection. A Faulted
                // connection is torn down too, as its socket may still be open and its
                // subscriptions still recorded.
                if (forceCloseConnection || wasFaulted)
                {
                    CloseInternal();
                }

                // Returns once Connect has been called; it does not wait for the broker's
                // CONNECTED reply.
                await CreateNewConnection().ConfigureAwait(false);
            }
            catch
            {
                // A failure to read settings, load a certificate or connect leaves the state
                // Faulted, so the next call can start again from Faulted.
                SetState(ConnectionState.Faulted);
            }
            finally
            {
                _connectionLock.Release();
            }
        }

        /// <summary>
        /// Does not take _connectionLock; it tears down and then reports Disconnected.
        /// </summary>
        public void Close()
        {
            CloseInternal();
            SetState(ConnectionState.Disconnected);
        }

        /// <summary>
        /// The timers and the ACK thread are stopped before the socket, so neither one sends on a
        /// closing socket. Queued ACKs and NACKs are dropped, which leaves those messages
        /// unacknowledged. Subscriptions are cleared in finally, even if an earlier step throws.
        /// </summary>
        private void CloseInternal()
        {
            try
            {
                StopHeartbeatTimers();
                StopAckSender();
                _ackQueue.Clear();
                
                var ws = _webSocket;
                if (ws?.ReadyState == WebSocketState.Open)
                {
                    // A STOMP DISCONNECT frame is the command, a blank line and a NUL terminator.
                    // Errors from sending and closing are ignored because the socket is being
                    // discarded anyway.
                    try { _webSocket!.Send("DISCONNECT\n\n\0"); } catch { }
                    try { _webSocket!.Close(); } catch { }
                }
            }
            finally
            {
                _subscriptions.Clear();
            }
        }

        /// <summary>
        /// Reads the broker settings from a scoped settings service and stores the new socket in
        /// the static field before any handlers are attached, so that they and Connect all act on
        /// it. The scope is disposed after Connect, but the settings object stays captured by the
        /// OnOpen closure.
        /// </summary>
        private async Task CreateNewConnection()
        {
            QueueBrokerConnectionSettings? settings;
            var scope = serviceProvider.CreateScope();
            try
            {
                settings = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>().GetSynchronizationQueueBrokerConnectionSettings();

                if (settings.ConnectionEncryptionMode == ConnectionEncryptionModeEnum.ServerAndApplicationCertificate)
                {
                    _webSocket = new WebSocket($"wss://{settings.Url}:{settings.SslPort}{settings.VirtualHost}", Array.Empty<string>());
                    _webSocket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13;
                    _webSocket.SslConfiguration.ServerCertificateValidationCallback = IsBrokerCertificateValid;
                    _webSocket.SslConfiguration.ClientCertificates.Add(new X509Certificate2(settings.SslCertificatePath!, settings.SslCertificatePassword));
                }
                else if (settings.ConnectionEncryptionMode == ConnectionEncryptionModeEnum.ServerCertificate)
                {
                    _webSocket = new WebSocket($"wss://{settings.Url}:{settings.SslPort}{settings.VirtualHost}", Array.Empty<string>());
                    _webSocket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13;
                    _webSocket.SslConfiguration.ServerCertificateValidationCallback = IsBrokerCertificateValid;
                }
                else
                {
                    _webSocket = new WebSocket($"ws://{settings.Url}:{settings.Port}{settings.VirtualHost}", Array.Empty<string>());
                }

                ApplyForwardProxy(_webSocket!, settings);

                // Opens the STOMP session; the broker's reply is handled in OnMessage below.
                _webSocket.OnOpen += (sender, e) =>
                {
                    var frame = StompFrameBuilder.BuildFrame("CONNECT", new Dictionary<string, string>
                    {
                        { "accept-version", "1.2" }, { "host", "/" }, { "login", settings.Username ?? "" },
                        { "passcode", settings.Password ?? "" }, { "heart-beat", $"{_clientSendMs},{_clientRecvMs}" }
                    });
                    _webSocket.Send(frame);
                };

                _webSocket.OnMessage += async (sender, e) =>
                {
                    // The time is stamped before the lock and before the heartbeat check, so
                    // heartbeats and frames still waiting for the lock count as inbound traffic
                    // for the watch timer.
                    Interlocked.Exchange(ref _lastReceiveUtcTicks, DateTime.UtcNow.Ticks);
                    await _handleMessageLock.WaitAsync().ConfigureAwait(false);
                    try
                    {
                        // Text frames arrive in Data; otherwise the binary payload is decoded as
                        // UTF-8.
                        var payload = e.Data ?? System.Text.Encoding.UTF8.GetString(e.RawData);
                        if (IsHeartbeatFrame(payload, e.RawData)) return;

                        var raw = payload;
                        // Frames that cannot be parsed are dropped without any reply.
                        if (!TryParseStompFrame(raw, out var cmd, out var headers, out var body)) return;

                        // Works out the heartbeats. For example, server "4000,4000" gives a send
                        // interval of MaxPositive(10000, 4000) = 10000 and a receive interval of
                        // MaxPositive(4000, 10000) = 10000. A missing header gives 10000 for both.
                        if (cmd.Equals("CONNECTED", StringComparison.OrdinalIgnoreCase))
                        {
                            if (headers.TryGetValue("heart-beat", out var hb) && TryParseHeartbeatPair(hb, out var sx, out var sy))
                            {
                                _serverSendMs = sx;
                                _serverRecvMs = sy;
                            }
                            else
                            {
                                _serverSendMs = _serverRecvMs = 0;
                            }

                            _negotiatedSendMs = MaxPositive(_clientSendMs, _serverRecvMs);
                            _negotiatedRecvMs = MaxPositive(_serverSendMs, _clientRecvMs);

                            // The timers and the ACK thread start before the state becomes
                            // Connected, so acknowledgements can be sent as soon as consuming
                            // begins.
                            StartHeartbeatTimers();
                            StartAckSender();

                            // This is the only place that sets Connected, which
                            // ConsumeFromQueueAsync and PublishBaseMessageAsync both require.
                            SetState(ConnectionState.Connected);
                        }


                        if (cmd.Equals("ERROR", StringComparison.OrdinalIgnoreCase))
                        {
                            // Any ERROR frame marks the connection Faulted. A publish waiting for
                            // its receipt sees the same frame through its own handler.
                            var errMsg = headers.TryGetValue("message", out var m) ? m : "(no message)";
                            LogErrorAsync(new Exception("STOMP ERROR: " + errMsg + "\n" + body));
                            SetState(ConnectionState.Faulted);
                            return;
                        }

                        // A MESSAGE with an empty body is neither ACKed nor NACKed here.
                        if (cmd.Equals("MESSAGE", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(body))
                        {
                            var msg = body;
                            // A header from the parsed dictionary is used first; the regex over
                            // the raw frame is only a fallback.
                            var queueName = headers.TryGetValue("destination", out var d) ? d : ExtractHeader(raw, "destination");
                            var messageId = headers.TryGetValue("message-id", out var mid) ? mid : ExtractHeader(raw, "message-id");
                            var subscriptionId = headers.TryGetValue("subscription", out var sid) ? sid : ExtractHeader(raw, "subscription");

                            // Each message gets a fresh scope, so scoped services such as the
                            // logger and the strategy are not shared between messages.
                            using var innerScope = serviceProvider.CreateScope();
                            var logger = innerScope.ServiceProvider.GetRequiredService<ILogger>();
                            var settingsService = innerScope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
                            var message = new ConsumableMessage(msg);
                            try
                            {
                                var role = settingsService.GetSynchronizationRole();
                                // The strategy is resolved for each message from the current role.
                                // Any other role throws, which lands in the catch below and takes
                                // the NACK path.
                                IEventConsumerStrategy strategy = role switch
                                {
                                    SynchronizationRoleEnum.Client => innerScope.ServiceProvider.GetRequiredService<ISynchronizationClientEventConsumerStrategy>(),
                                    SynchronizationRoleEnum.Master => innerScope.ServiceProvider.GetRequiredService<ISynchronizationMasterEventConsumerStrategy>(),
                                    _ => throw new InvalidOperationException("Unsupported role")
                                };

                                var handleFunc = strategy.GetConsumingFunction();
                                var result = await handleFunc(message, queueName).ConfigureAwait(false);

                                // A handler result of true queues an ACK. Otherwise, unless the
                                // queue name contains "session", a copy of the body is forwarded
                                // to the nack exchange before the NACK is queued.
                                if (result) AcknowledgeMessage(messageId, subscriptionId);
                                else
                                {
                                    if (!queueName.Contains("session")) await SendMessageToNackAsync(queueName, msg).ConfigureAwait(false);
                                    NegativeAcknowledgeMessage(messageId, subscriptionId);
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception is treated like a false result, but it is only
                                // logged for queues whose name does not contain "session".
                                if (!queueName.Contains("session"))
                                {
                                    await SendMessageToNackAsync(queueName, msg).ConfigureAwait(false);
                                    logger.SyncInfo($"Exception during processing message: {ex}. Message: {message.Body}");
                                }

                                NegativeAcknowledgeMessage(messageId, subscriptionId);
                            }
                        }
                    }
                    finally
                    {
                        _handleMessageLock.Release();
                    }
                };

                _webSocket.OnError += async (sender, e) =>
                {
                    // Marks the connection Faulted so that ShouldConnectionBeReset reports true
                    // and InitializeConnectionAsync can rebuild it from Faulted.
                    SetState(ConnectionState.Faulted);
                    LogErrorAsync(e.Exception);
                };

                _webSocket.OnClose += async (sender, e) =>
                {
                    // A clean close leaves Disconnected and an unclean one leaves Faulted. Either
                    // way the close is logged through the error logger.
                    CloseInternal();
                    SetState(e.WasClean ? ConnectionState.Disconnected : ConnectionState.Faulted);
                    LogErrorAsync(new Exception($"WebSocket closed. Code: {e.Code}, Reason: {e.Reason}, WasClean: {e.WasClean}"));
                };

                _webSocket.Connect();
            }
            finally
            {
                scope?.Dispose();
            }
        }

        /// <summary>
        /// Resolves a logger from a new scope on every call and logs at once; nothing is awaited.
        /// </summary>
        private void LogErrorAsync(Exception ex)
        {
            using var scope = serviceProvider.CreateScope();
            var _logger = scope.ServiceProvider.GetRequiredService<ILogger>();
            _logger.Error(ex);
        }

        /// <summary>
        /// Forwards a failed message to a header exchange with an empty routing key, so routing
        /// depends only on the single header name added. A client uses its own name; the master
        /// uses the client name taken from the queue name. Only exceptions are logged here, not a
        /// false result.
        /// </summary>
        private async Task SendMessageToNackAsync(string queueName, string message)
        {
            using var scope = serviceProvider.CreateScope();
            var settingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
            var logger = scope.ServiceProvider.GetRequiredService<ILogger>();
            var role = settingsService.GetSynchronizationRole();
            var headers = new List<string>();

            string nackEx;
            string routingKey = "";

            if (role == SynchronizationRoleEnum.Client)
            {
                if (string.IsNullOrEmpty(clientName)) 
                    clientName = settingsService.GetSynchronizationClientInfo().ClientName;

                nackEx = SynchronizationNamingHelper.GetClientsNackHeaderExchangeName();
                headers.Add(clientName);
            }
            else
            {
                var name = SynchronizationNamingHelper.GetClientNameFromQueueName(queueName);
                nackEx = SynchronizationNamingHelper.GetMasterNackHeaderExchangeName();
                headers.Add(name);
            }
            
            try
            { await PublishBaseMessageAsync(nackEx, routingKey, message, headers); }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while sending message to Nack: " + message);
            }
        }

        /// <summary>
        /// Only queues the outcome and wakes AckLoop. The socket write happens on the ACK thread,
        /// so the message handler never blocks on it.
        /// </summary>
        private void NegativeAcknowledgeMessage(string messageId, string subscriptionId)
        {
            _ackQueue.Enqueue((messageId, subscriptionId, true));
            _ackSignal.Set();
        }

        private void AcknowledgeMessage(string messageId, string subscriptionId)
        {
            _ackQueue.Enqueue((messageId, subscriptionId, false));
            _ackSignal.Set();
        }
        
        /// <summary>
        /// Returns the text after the first blank line with trailing NULs removed. For example,
        /// "MESSAGE\nx:1\n\nhi\0" gives "hi"; with no blank line the result is empty.
        /// </summary>
        private static string GetMessageBody(string rawMessage)
        {
            var bodyStart = rawMessage.IndexOf("\n\n", StringComparison.Ordinal);
            if (bodyStart >= 0)
            {
                var body = rawMessage.Substring(bodyStart + 2);
                var cleaned = body.TrimEnd('\0');
                return cleaned;
            }

            return string.Empty;
        }
        
        /// <summary>
        /// Finds the first "name:value" followed by a newline anywhere in the frame and trims the
        /// value. For example, "message-id:abc\n" gives "abc". The header name is used as part of
        /// the regex pattern, and no match gives an empty string.
        /// </summary>
        private static string ExtractHeader(string frame, string headerName)
        {
            var match = Regex.Match(frame, headerName + ":(.*?)\\n");
            return match.Success ? match.Groups[1].Value.Trim() : string.Empty;
        }
        /// <summary>
        /// Queues, exchanges and bindings are not managed over this transport; these members
        /// complete at once without sending anything.
        /// </summary>
        public Task CreateQueueAsync(string name, bool limited = false, bool singleConsumer = false, int numberOfMessages = 250) => Task.CompletedTask;
        public Task DeleteQueueAsync(string name) => Task.CompletedTask;
        public Task BindQueueAsync(string queue, string exchange) => Task.CompletedTask;
        public Task BindQueueToHeaderExchangeAsync(string queueName, string exchangeName, List<string> headers) => Task.CompletedTask;
        public Task UnbindQueueFromHeaderExchangeAsync(string queueName, string exchangeName, List<string> headers) => Task.CompletedTask;
        public Task UnbindQueueAsync(string queue, string exchange) => Task.CompletedTask;
        public Task CreateExchangeAsync(string name, bool autoDelete = true) => Task.CompletedTask;
        public Task CreateHeaderExchangeAsync(string name, bool autoDelete = true) => Task.CompletedTask;
        public Task DeleteExchangeAsync(string name) => Task.CompletedTask;
        /// <summary>
        /// The message count is always reported as 0.
        /// </summary>
        public Task<int> GetMessageCountAsync(string queue) => Task.FromResult(0);

        public async Task ConsumeFromQueueAsync(string queueName)
        {
            // Without a Connected state and an open socket, nothing is sent or recorded.
            if (State != ConnectionState.Connected || _webSocket?.ReadyState != WebSocketState.Open) return;
            try
            {
                // A queue that is already recorded is not subscribed a second time.
                if (_subscriptions.ContainsKey(queueName)) return;
                
                var subId = "sub-" + queueName;
                // The entry is recorded before sending. If the send throws, the state becomes
                // Faulted and the entry stays until the next CloseInternal clears it.
                _subscriptions[queueName] = subId;

                // "/amq/queue/" is the RabbitMQ STOMP form that names a queue directly. With
                // client-individual ack, each MESSAGE needs its own ACK or NACK, and
                // prefetch-count caps how many unacknowledged messages the broker delivers.
                var subFrame = StompFrameBuilder.BuildFrame("SUBSCRIBE", new Dictionary<string, string>
                {
                    { "id", subId }, { "destination", "/amq/queue/" + queueName },
                    { "ack", "client-individual" }, { "prefetch-count", $"{_prefetchCount}" }
                });

                _webSocket!.Send(subFrame);
            }
            catch
            {
                SetState(ConnectionState.Faulted);
            }

            await Task.CompletedTask;
        }

        public Task StopConsumingQueueAsync(string queueName)
        {
            // The record is removed even when disconnected, so a later ConsumeFromQueueAsync
            // subscribes again; UNSUBSCRIBE is only sent on a live connection.
            if (!_subscriptions.TryRemove(queueName, out var subId)) return Task.CompletedTask;
            if (State != ConnectionState.Connected || _webSocket?.ReadyState != WebSocketState.Open) return Task.CompletedTask;

            var unsubFrame = $"UNSUBSCRIBE\nid:{subId}\n\n\0";
            _webSocket!.Send(unsubFrame);
            
            return Task.CompletedTask;
        }


        public async Task<bool> PublishMessageAsync<T>(string exchange, string routingKey, QueueMessage<T> message, List<string> headers) where T : class
        {
            // The whole QueueMessage wrapper, not only its payload, is serialized as the JSON
            // body.
            var messageJson = JsonConvert.SerializeObject(message);
            return await PublishBaseMessageAsync(exchange, routingKey, messageJson, headers);
        }

        /// <summary>
        /// Sends one SEND frame that asks for a receipt and waits for it. A matching RECEIPT gives
        /// true; an ERROR, a ten-second timeout, no connection or an exception gives false.
        /// </summary>
        public async Task<bool> PublishBaseMessageAsync(string exchange, string routingKey, string message, List<string> headers)
        {
            var receiptId = Guid.NewGuid().ToString("N");
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

            if (State != ConnectionState.Connected || _webSocket?.ReadyState != WebSocketState.Open)
                return false;

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));

            try
            {
                // A temporary handler runs beside the main one and sees every frame; finally
                // removes it whatever the outcome.
                _webSocket.OnMessage += OnMessageHandler;

                var dict = new Dictionary<string, string>
                {
                    { "destination", "/exchange/" + exchange },
                    { "content-type", "application/json" },
                    { "receipt", receiptId },
                    { "persistent", "true" }
                };

                
                // Each non-blank name becomes a header with value "true", and x-match "any" lets a
                // header exchange route on any one of them. For example, ["alpha"] adds
                // "alpha:true". Names that clash with an existing key such as "destination" are
                // skipped.
                if (headers != null && headers.Count > 0)
                {
                    dict["x-match"] = "any";

                    foreach (var header in headers)
                    {
                        if (string.IsNullOrWhiteSpace(header)) continue;

                        if (!dict.ContainsKey(header))
                            dict[header] = "true";
                    }
                }

                var frame = StompFrameBuilder.BuildFrame("SEND", dict, message);

                _webSocket.Send(frame);

                // Disposing the registration after the await keeps the timeout from firing later
                // against a task that is already finished.
                using (cts.Token.Register(() => tcs.TrySetResult(false)))
                {
                    return await tcs.Task.ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // A send failure is logged, marks the connection Faulted and is reported as false.
                LogErrorAsync(ex);
                SetState(ConnectionState.Faulted);            
                return false;
            }
            finally
            {
                _webSocket.OnMessage -= OnMessageHandler;
            }
            
            // A single WebSocket message may carry several NUL-terminated frames, so they are
            // handled one by one. Receipts for other publishes are ignored, but an ERROR without a
            // receipt-id fails every publish that is waiting at that time.
            void OnMessageHandler(object? s, MessageEventArgs e)
            {
                var raw = e.Data ?? System.Text.Encoding.UTF8.GetString(e.RawData);

                var frames = raw.Split('\0', StringSplitOptions.RemoveEmptyEntries);
                foreach (var fr in frames)
                {
                    if (!TryParseStompFrame(fr, out var cmd, out var hdr, out var body))
                        continue;

                    if (cmd.Equals("RECEIPT", StringComparison.OrdinalIgnoreCase))
                    {
                        if (hdr.TryGetValue("receipt-id", out var rid) && rid == receiptId)
                            tcs.TrySetResult(true);
                    }
                    else if (cmd.Equals("ERROR", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!hdr.TryGetValue("receipt-id", out var rid) || rid == receiptId)
                            tcs.TrySetResult(false);
                    }
                }
            }
        }

        /// <summary>
        /// Strips carriage returns and splits the frame at the first blank line into the command
        /// plus headers and the body. It returns false when there is no blank line or the frame
        /// starts with one. For example, "CONNECTED\nheart-beat:0,0\n\n\0" gives the command
        /// CONNECTED, one header and an empty body.
        /// </summary>
        private static bool TryParseStompFrame(string raw, out string command, out Dictionary<string, string> headers, out string body)
        {
            command = "";
            headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            body = "";
            raw = raw.Replace("\r", "");

            var headIdx = raw.IndexOf("\n\n", StringComparison.Ordinal);
            var headerEndIdx = raw.IndexOf("\n\n", StringComparison.Ordinal);
            if (headIdx <= 0) return false;

            var headersPart = raw.Substring(0, headIdx);
            if (headerEndIdx > 0)
            {
                body = raw[(headerEndIdx + 2)..];
            }

            body = body.TrimEnd('\0');

            var lines = headersPart.Split('\n');
            if (lines.Length == 0) return false;

            command = lines[0].Trim();

            // Header keys are case-insensitive and both keys and values are trimmed. A repeated
            // header keeps its last value, and lines with no colon or with a colon first are
            // skipped.
            for (var i = 1; i < lines.Length; i++)
            {
                var line = lines[i];
                if (string.IsNullOrEmpty(line)) continue;
                var colon = line.IndexOf(':');
                if (colon <= 0) continue;
                var key = line[..colon].Trim();
                var val = line[(colon + 1)..].Trim();
                headers[key] = val;
            }

            return true;
        }

        /// <summary>
        /// Holds the state at Disposing during teardown, so InitializeConnectionAsync, which never
        /// transitions from Disposing, leaves it alone. The state ends Disconnected even if
        /// teardown throws.
        /// </summary>
        public async Task DeleteConnectionAsync()
        {
            await _deleteLock.WaitAsync().ConfigureAwait(false);
            try
            {
                SetState(ConnectionState.Disposing);
                CloseInternal();
            }
            finally
            {
                SetState(ConnectionState.Disconnected);
                _deleteLock.Release();
            }
        }

        /// <summary>
        /// The state and the socket must both agree before the connection is reported as usable.
        /// </summary>
        public bool IsRabbitConnectionAvailable()
        {
            return State == ConnectionState.Connected && _webSocket?.ReadyState == WebSocketState.Open;
        }

        /// <summary>
        /// The receive time is reset first so that the watch timer does not fire at once on a stale
        /// value. Any earlier timers are disposed before new ones are made.
        /// </summary>
        private void StartHeartbeatTimers()
        {
            Interlocked.Exchange(ref _lastReceiveUtcTicks, DateTime.UtcNow.Ticks);
            StopHeartbeatTimers();

            if (_negotiatedSendMs > 0)
            {
                _hbSendTimer = new Timer(_ =>
                {
                    // A single newline is the STOMP heartbeat; send errors are ignored and the
                    // timer keeps running.
                    try { if (_webSocket?.ReadyState == WebSocketState.Open) _webSocket!.Send("\n"); }
                    catch { }
                }, null, _negotiatedSendMs, _negotiatedSendMs);
            }

            if (_negotiatedRecvMs > 0)
            {
                // The watch runs between 1 and 5 seconds. A receive interval of 10000 gives checks
                // every 5000 ms; 500 gives checks every 1000 ms.
                var watchMs = Math.Max(1000, Math.Min(_negotiatedRecvMs, 5000));
                _hbWatchTimer = new Timer(_ =>
                {
                    try
                    {
                        var last = new DateTime(Interlocked.Read(ref _lastReceiveUtcTicks), DateTimeKind.Utc);
                        var since = (int)(DateTime.UtcNow - last).TotalMilliseconds;
                        // With a receive interval of 10000, the connection is dropped once more
                        // than 10500 ms pass with no inbound data.
                        if (since > _negotiatedRecvMs + HeartbeatSkewMs)
                        {
                            LogErrorAsync(new Exception($"Heartbeat timeout: no inbound data for {since}ms (expected ≤ {_negotiatedRecvMs}ms)"));
                            // A timeout tears down and leaves Disconnected rather than Faulted.
                            CloseInternal();
                            SetState(ConnectionState.Disconnected);
                        }
                    }
                    catch { }
                }, null, watchMs, watchMs);
            }
        }

        /// <summary>
        /// Timer disposal errors are ignored; the fields are cleared so that a later start makes
        /// fresh timers.
        /// </summary>
        private void StopHeartbeatTimers()
        {
            try { _hbSendTimer?.Dispose(); } catch { }
            try { _hbWatchTimer?.Dispose(); } catch { }
            _hbSendTimer = null;
            _hbWatchTimer = null;
        }

        /// <summary>
        /// For example, "4000,4000" gives 4000 and 4000, while "4000" or "a,1" gives false; the
        /// caller then uses 0 for both.
        /// </summary>
        private static bool TryParseHeartbeatPair(string s, out int a, out int b)
        {
            a = b = 0;
            var parts = s.Split(',');
            if (parts.Length != 2) return false;
            return int.TryParse(parts[0], out a) && int.TryParse(parts[1], out b);
        }
        /// <summary>
        /// A heartbeat is a lone newline, whether it is seen in the decoded text or as one raw
        /// byte.
        /// </summary>
        private static bool IsHeartbeatFrame(string payload, byte[] raw)
        {
            if (payload == "\n") return true;
            if (raw != null && raw.Length == 1 && raw[0] == (byte)0x0A) return true;
            return false;
        }

        /// <summary>
        /// A value of 0 or below counts as no value. For example, (10000, 0) gives 10000, (0, 0)
        /// gives 0 and (10000, 4000) gives 10000.
        /// </summary>
        private static int MaxPositive(int x, int y)
        {
            if (x <= 0) return y > 0 ? y : 0;
            if (y <= 0) return x > 0 ? x : 0;
            return Math.Max(x, y);
        }

        /// <summary>
        /// Does nothing when no SyncProxy:ProxyAddress is configured. Any failure is logged and the
        /// socket is left without a proxy.
        /// </summary>
        private void ApplyForwardProxy(WebSocket ws, QueueBrokerConnectionSettings? queueSettings = null)
        {
            if (ws is null)
                return;

            try
            {
                var config = serviceProvider.GetRequiredService<IConfiguration>();

                var proxyAddress = config.GetValue<string>("SyncProxy:ProxyAddress");

                if (string.IsNullOrWhiteSpace(proxyAddress))
                {
                    return;
                }

                var proxyPort = config.GetValue<string>("SyncProxy:ProxyPort");
                var authTypeRaw = config.GetValue<int>("SyncProxy:AuthScheme");
                var useRabbitCreds = config.GetValue<bool>("SyncProxy:UseRabbitMqCredentials");
                var proxyUser = config.GetValue<string?>("SyncProxy:ProxyUsername");
                var proxyPassword = config.GetValue<string?>("SyncProxy:ProxyPassword");

                var proxyUrl = BuildProxyUrl(proxyAddress, proxyPort);

                string? username = null;
                string? password = null;

                // Scheme 1 sets the proxy without credentials. Schemes 2 and 3 use either the
                // broker credentials or the configured proxy user with a decrypted password. Any
                // other value, including 0 from a missing key, reaches SetProxy with both
                // credentials null.
                switch (authTypeRaw)
                {
                    case 1:
                        ws.SetProxy(proxyUrl, null, null);
                        return;

                    case 2 or 3:
                        if (useRabbitCreds && queueSettings != null)
                        {
                            username = queueSettings.Username;
                            password = queueSettings.Password;
                        }
                        else
                        {
                            username = proxyUser;
                            if (!string.IsNullOrWhiteSpace(proxyPassword))
                            {
                                using var scope = serviceProvider.CreateScope();

                                var logger = scope.ServiceProvider.GetRequiredService<ILogger>();
                                string? decrypted = null;
                                // If decryption fails, the password stays null while the username
                                // is still used.
                                if (EncryptionSettingsHelper.TryDecrypt(proxyPassword, logger, out decrypted))
                                {
                                    password = decrypted;
                                }
                            }                            
                        }
                        break;
                    default:
                        break;
                }

                ws.SetProxy(proxyUrl, username, password);
            }
            catch (Exception ex)
            {
                // Keep websocket usable even if proxy setup fails.
                LogErrorAsync(new Exception("Failed to apply SyncProxy to STOMP/WSS connection.", ex));
            }
        }

        internal static string BuildProxyUrl(string address, string port)
        {
            var normalized = address.Trim();

            if (!normalized.StartsWith("http://", StringComparison.OrdinalIgnoreCase) &&
                !normalized.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                normalized = "http://" + normalized;
            }

            if (!string.IsNullOrWhiteSpace(port))
            {
                var schemeIndex = normalized.IndexOf("//", StringComparison.Ordinal);
                var hostAndPath = schemeIndex >= 0 ? normalized[(schemeIndex + 2)..] : normalized;
                if (!hostAndPath.TrimEnd('/').Contains(':'))
                {
                    normalized = normalized.TrimEnd('/') + ":" + port.Trim();
                }
            }

            return normalized;
        }
        
        /// <summary>
        /// Stops any running sender first, so each instance has at most one ACK thread; it is a
        /// background thread and does not keep the process alive.
        /// </summary>
        private void StartAckSender()
        {
            StopAckSender();
            _ackRunning = true;
            _ackThread = new Thread(AckLoop)
            {
                IsBackground = true,
                Name = "AckSender",
            };
            _ackThread.Start();
        }

        /// <summary>
        /// The thread gets at most 500 ms to finish; its reference is dropped even if it is still
        /// running.
        /// </summary>
        private void StopAckSender()
        {
            _ackRunning = false;
            _ackSignal.Set();  //This will wake up the thread if it is sleeping.
            try { _ackThread?.Join(500); } catch { }
            _ackThread = null;
        }

        /// <summary>
        /// Wakes on the signal or every second and works through the queue in order. An item is
        /// dequeued only after its frame is sent, so a failed send leaves it at the head. The loop
        /// then backs off and retries on the next wake.
        /// </summary>
        private void AckLoop()
        {
            while (_ackRunning)
            {
                _ackSignal.WaitOne(1000);
                while (_ackQueue.TryPeek(out var item))//Does not remove it from the queue if it fails.
                {
                    var (messageId, subscriptionId, negative) = item;
                    // A negative answer rejects without requeue, as the AMQP transport does; the
                    // copy forwarded to the nack exchange is its only remaining trace.
                    var ackFrame = negative
                        ? $"NACK\nid:{messageId}\nsubscription:{subscriptionId}\nrequeue:false\n\n\0"
                        : $"ACK\nid:{messageId}\nsubscription:{subscriptionId}\n\n\0";

                    try
                    {
                        // A null socket throws here too, is caught and retried like any other send
                        // failure.
                        _webSocket!.Send(ackFrame);
                        _ackQueue.TryDequeue(out _);
                    }
                    catch 
                    { 
                        Thread.Sleep(100); //Wait before retry.
                        break; 
                    }
                    
                }
            }
        }
    }
}
