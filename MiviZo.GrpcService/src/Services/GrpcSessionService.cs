using MiviZo.GrpcService.Interfaces;
using Common.Logging;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;
using MiviZo.GrpcService.Helpers;

namespace MiviZo.GrpcService.Services
{
    /// <summary>
    /// Unlike the other services, it keeps one stream per user, so each user gets only their own
    /// session changes.
    /// </summary>
    [Authorize]
    public class GrpcSessionService : Session.SessionBase, IGrpcSessionStreamService
    {
        private readonly ILogger logger;
        private readonly IGrpcStreamListProvider<GrpcSessionChangedRequest> grpcStreamListProvider;
        private static readonly object streamLock = new object();
        private static readonly Dictionary<Guid, IServerStreamWriter<GrpcSessionChangedRequest>> currentStreams = new Dictionary<Guid, IServerStreamWriter<GrpcSessionChangedRequest>>();

        public GrpcSessionService(ILogger logger, IGrpcStreamListProvider<GrpcSessionChangedRequest> grpcStreamListProvider)
        {
            this.logger = logger;
            this.grpcStreamListProvider = grpcStreamListProvider;
        }

        public async Task SendSessionChangedNotification(Guid userId, GrpcSessionChangedRequest grpcSessionChangedRequest)
        {
            // Returns false when the user has no open stream; nothing is logged then.
            if (await grpcStreamListProvider.AddMessageToStream(userId, grpcSessionChangedRequest))
            {
                logger.Info("Session changed for user: " + grpcSessionChangedRequest.UserId + " request message sent to Branemex via gRPC.");
            }
        }

        public override async Task SessionStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcSessionChangedRequest> responseStream, ServerCallContext context)
        {
            // A call without a resolvable user id returns at once, ending the stream with nothing
            // registered.
            var userId = StreamHelper.GetUserId(context);
            if (userId != null)
            {
                // A second connection for the same user replaces the first in the map.
                lock (streamLock)
                {
                    grpcStreamListProvider.SetGrpcStream(userId.Value, responseStream);
                    currentStreams[userId.Value] = responseStream;
                }
                logger.Info("Session stream connected.");

                try
                {
                    while (!context.CancellationToken.IsCancellationRequested)
                    {
                        await Task.Delay(5000, context.CancellationToken);
                    }
                }
                finally
                {
                    // Removes only while this call's stream is still the registered one, so an
                    // older call exiting leaves a newer call's stream for that user in place.
                    lock (streamLock)
                    {
                        if (currentStreams.TryGetValue(userId.Value, out var current) && ReferenceEquals(current, responseStream))
                        {
                            currentStreams.Remove(userId.Value);
                            grpcStreamListProvider.RemoveGrpcStream(userId.Value);
                        }
                    }
                    logger.Info("Session changed stream disconnected.");
                }
            }
        }
    }
}
