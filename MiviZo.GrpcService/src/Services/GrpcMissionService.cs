using MiviZo.GrpcService.Interfaces;
using Common.Logging;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.GrpcService.Services
{
    /// <summary>
    /// Live-only mission stream; one writer at a time, newest connection wins.
    /// </summary>
    [Authorize]
    public class GrpcMissionService : GrpcMission.GrpcMissionBase, IGrpcMissionService
    {
        private readonly ILogger _logger;
        private readonly IGrpcStreamProvider<GrpcMissionRequest> _grpcMissionStreamProvider;
        private static readonly object _streamLock = new object();
        private static IServerStreamWriter<GrpcMissionRequest>? _currentStream;

        public GrpcMissionService
        (
            ILogger logger,
            IGrpcStreamProvider<GrpcMissionRequest> grpcMissionStreamProvider
        )
        {
            _logger = logger;
            _grpcMissionStreamProvider = grpcMissionStreamProvider;
        }

        public override async Task MissionStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcMissionRequest> responseStream, ServerCallContext context)
        {
            // Registered before the wait loop so sends reach the client as soon as it connects.
            lock (_streamLock)
            {
                _currentStream = responseStream;
                _grpcMissionStreamProvider.SetGrpcStream(responseStream);
            }
            _logger.Info("Mission stream connected.");

            try
            {
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                // Clearing on exit turns later sends into no-ops until a client reconnects,
                // unless a newer connection has set its own.
                lock (_streamLock)
                {
                    if (ReferenceEquals(_currentStream, responseStream))
                    {
                        _currentStream = null;
                        _grpcMissionStreamProvider.SetGrpcStream(null);
                    }
                }
                _logger.Info("Mission stream disconnected.");
            }
        }

        public async Task SendMission(GrpcMissionRequest missionRequest)
        {
            _logger.Info("Sending mission request to stream.");
            // This log is written whether or not any client receives the request.
            await _grpcMissionStreamProvider.AddMessageToStream(missionRequest);
        }
    }

}
