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
            _grpcResourceStreamProvider.SetGrpcStream(responseStream);
            try
            {
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                // Clears the writer on exit, including any writer set by a newer connection.
                _grpcResourceStreamProvider.SetGrpcStream(null);
            }
        }

        public async Task SendResource(GrpcMissionResourceNotification resourceRequest)
        {
            // Dropped without notice when no client is connected.
            await _grpcResourceStreamProvider.AddMessageToStream(resourceRequest);
        }
    }
}
