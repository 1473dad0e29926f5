using MiviZo.GrpcService.Interfaces;
using Common.Logging;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.GrpcService.Services
{
    /// <summary>
    /// Live-only resource stream with one registered writer; nothing is replayed on connect.
    /// </summary>
    [Authorize]
    public class GrpcMissionResourceService : MissionResource.MissionResourceBase, IGrpcMissionResourceService
    {
        private readonly IGrpcStreamProvider<GrpcMissionResourceNotification> _grpcResourceStreamProvider;
        private static readonly object _streamLock = new object();
        private static IServerStreamWriter<GrpcMissionResourceNotification>? _currentStream;

        /// <summary>
        /// The logger is accepted but not stored.
        /// </summary>
        public GrpcMissionResourceService
        (
            IGrpcStreamProvider<GrpcMissionResourceNotification> grpcResourceStreamProvider,
            ILogger logger
        )
        {
            _grpcResourceStreamProvider = grpcResourceStreamProvider;
        }

        public override async Task MissionResourceStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcMissionResourceNotification> responseStream, ServerCallContext context)
        {
            lock (_streamLock)
            {
                _currentStream = responseStream;
                _grpcResourceStreamProvider.SetGrpcStream(responseStream);
            }
            try
            {
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                // Clears the writer on exit, unless a newer connection has set its own.
                lock (_streamLock)
                {
                    if (ReferenceEquals(_currentStream, responseStream))
                    {
                        _currentStream = null;
                        _grpcResourceStreamProvider.SetGrpcStream(null);
                    }
                }
            }
        }

        public async Task SendResource(GrpcMissionResourceNotification resourceRequest)
        {
            // Dropped without notice when no client is connected.
            await _grpcResourceStreamProvider.AddMessageToStream(resourceRequest);
        }
    }
}
