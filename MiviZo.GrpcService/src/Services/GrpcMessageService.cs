using MiviZo.GrpcService.Interfaces;
using Common.Logging;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;
using DomainServices.Contracts.Messages;
using MiviZo.GrpcService.Helpers;
using DomainServices.Interfaces.Messages.Querying;

namespace MiviZo.GrpcService.Services
{
    /// <summary>
    /// Streams updates to one connected client; the provider holds a single writer, so a newer
    /// connection replaces the older one as the push target.
    /// </summary>
    [Authorize]
    public class GrpcMessageService : Message.MessageBase, IGrpcMessageStreamService
    {
        private readonly ILogger logger;
        private readonly IGrpcStreamProvider<GrpcMessageRequest> grpcStreamProvider;
        private readonly IGrpcStreamProvider<GrpcMessageTetraRequest> grpcTetraStreamProvider;

        private IMessageQueryingService messageQueryingService;

        private static readonly object messageStreamLock = new object();
        private static IServerStreamWriter<GrpcMessageRequest> currentMessageStream;
        private static IServerStreamWriter<GrpcMessageTetraRequest> currentMessageTetraStream;

        public GrpcMessageService(ILogger logger, IGrpcStreamProvider<GrpcMessageRequest> grpcStreamProvider, IGrpcStreamProvider<GrpcMessageTetraRequest> grpcTetraStreamProvider,
                IMessageQueryingService messageQueryingService)
        {
            this.logger = logger;
            this.grpcStreamProvider = grpcStreamProvider;
            this.grpcTetraStreamProvider = grpcTetraStreamProvider;
            this.messageQueryingService = messageQueryingService;
        }

        /// <summary>
        /// The writer is registered before the backlog is sent, so records pushed live during the
        /// backlog query also reach this client and may arrive before or between older ones.
        /// </summary>
        public override async Task MessageStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcMessageRequest> responseStream, ServerCallContext context)
        {
            SetMessageStream(responseStream);
            logger.Info("Message stream connected.");

            await SendOldMessagesToDorbevex(context);

            try
            {
                // The call must stay open for the stream to remain writable; returning from this
                // method ends the response stream.
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    // Cancellation throws out of the delay, so the finally block always runs on
                    // disconnect.
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                // Clearing the writer means later sends return false instead of writing to a
                // closed call. A newer client's writer is left in place if one connected
                // meanwhile.
                ClearMessageStream(responseStream);
                logger.Info("Message stream disconnected.");
            }
        }

        public override async Task MessageTetraStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcMessageTetraRequest> responseStream, ServerCallContext context)
        {
            SetMessageTetraStream(responseStream);
            logger.Info("Message tetra stream connected.");

            await SendOldMessagesToTetra(context);

            try
            {
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                lock (messageStreamLock)
                {
                    if (ReferenceEquals(currentMessageTetraStream, responseStream))
                        SetMessageTetraStream(null);
                }
                logger.Info("Message tetra stream disconnected.");
            }
        }

        /// <summary>
        /// Replays messages created since the offset read from the call context. A failure on one
        /// message is logged and the rest are still sent.
        /// </summary>
        private async Task SendOldMessagesToDorbevex(ServerCallContext context)
        {
            DateTime offsetDate = StreamHelper.GetOffsetDate(context, logger);

            List<DorbevexMessageContract> messages = await messageQueryingService.GetDorbevexMessages(offsetDate);
            logger.Info("Old messages count: " + messages.Count + ".");

            foreach (var message in messages)
            {
                try
                {
                    // Protobuf string fields reject null, so optional values map to an empty
                    // string.
                    var messageRequest = new GrpcMessageRequest
                    {
                        Id = message.Id.ToString(),
                        Text = message.Text,
                        SenderName = message.Sender,
                        ReceiverName = message.Receiver,
                        Priority = (int)message.Priority.GetValueOrDefault(),
                        Direction = (int)message.Direction.GetValueOrDefault(),
                        Accuracy = (int)message.Accuracy,
                        MessageStatus = (int)message.MessageStatus,
                        ParentMessageId = message.ParentMessageId != null ? message.ParentMessageId.ToString() : string.Empty,
                        MessageTypeId = message.MessageTypeId != null ? message.MessageTypeId.ToString() : string.Empty,
                        MessageTypeName = message.MessageTypeName,
                        MessageGroupKey = message.MessageGroupKey.ToString(),
                        DateCreated = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(new DateTime(message.DateCreated.Ticks, DateTimeKind.Utc)),
                        SenderDorbevexId = message.SenderDorbevexId ?? string.Empty,
                        ReceiverDorbevexId = message.ReceiverDorbevexId ?? string.Empty,
                        MissionId = message.MissionId.ToString(),
                        MissionExternalId = message.MissionExternalId ?? string.Empty,
                        SendToEls = message.SendToEls,
                    };

                    // Returns without error when no writer is set, so the replay silently stops
                    // delivering if the stream drops partway.
                    await SendMessageToDorbevex(messageRequest);
                }
                catch (Exception e)
                {
                    logger.ErrorWithId(e, $"Error when sending Message via GRPC: {message.Id}");
                }
            }
        }

        private void SetMessageStream(IServerStreamWriter<GrpcMessageRequest> responseStream)
        {
            lock (messageStreamLock)
            {
                currentMessageStream = responseStream;
                grpcStreamProvider.SetGrpcStream(responseStream);
            }
        }

        private void ClearMessageStream(IServerStreamWriter<GrpcMessageRequest> responseStream)
        {
            lock (messageStreamLock)
            {
                if (ReferenceEquals(currentMessageStream, responseStream))
                {
                    currentMessageStream = null;
                    grpcStreamProvider.SetGrpcStream(null);
                }
            }
        }

        /// <summary>
        /// Only logs on success; a false result from the provider is neither logged nor raised.
        /// </summary>
        public async Task SendMessageToDorbevex(GrpcMessageRequest grpcMessageRequest)
        {
            if (await grpcStreamProvider.AddMessageToStream(grpcMessageRequest))
            {
                logger.Info("Message " + grpcMessageRequest.Id + " sent to Branemex via gRPC.");
            }
        }

        #region Tetra

        private void SetMessageTetraStream(IServerStreamWriter<GrpcMessageTetraRequest> responseStream)
        {
            lock (messageStreamLock)
            {
                currentMessageTetraStream = responseStream;
                grpcTetraStreamProvider.SetGrpcStream(responseStream);
            }
        }

        /// <summary>
        /// Unlike the message replay, an exception here stops the replay and ends the call before
        /// the stream loop starts.
        /// </summary>
        private async Task SendOldMessagesToTetra(ServerCallContext context)
        {
            DateTime offsetDate = StreamHelper.GetOffsetDate(context, logger);

            var messages = await messageQueryingService.GetTetraMessages(offsetDate);
            logger.Info("Old messages tetra count: " + messages.Count + ".");

            foreach (var message in messages)
            {
                await SendMessageToTetra(new GrpcMessageTetraRequest
                {
                    Id = message.Id.ToString(),
                    Text = message.Text,
                    MissionResourceId = message.MissionResourceId.ToString(),
                    MonitoringId = message.MonitoringId
                });
            }
        }

        public async Task SendMessageToTetra(GrpcMessageTetraRequest grpcMessageTetraRequest)
        {
            if (await grpcTetraStreamProvider.AddMessageToStream(grpcMessageTetraRequest))
            {
                logger.Info("Message " + grpcMessageTetraRequest.Id + " sent to Tetra via gRPC.");
            }
        }

        #endregion
    }
}
