using MiviZo.GrpcService.Interfaces;
using Common.Logging;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.GrpcService.Services
{
    /// <summary>
    /// Live-only stream: nothing is replayed on connect, so a client sees only assignments sent
    /// while it is connected.
    /// </summary>
    [Authorize]
    public class GrpcMissionResourceOrganogramService : MissionResourceOrganogram.MissionResourceOrganogramBase, IGrpcMissionResourceOrganogramService
    {
        private readonly ILogger logger;
        private readonly IGrpcStreamProvider<GrpcAssignResourceToOrganogramRequest> grpcAssignResourceToOrganogramProvider;
        private static readonly object assignResourceToOrganogramStreamLock = new object();
        private static IServerStreamWriter<GrpcAssignResourceToOrganogramRequest>? currentAssignResourceToOrganogramStream;

        public GrpcMissionResourceOrganogramService(ILogger logger, IGrpcStreamProvider<GrpcAssignResourceToOrganogramRequest> grpcAssignResourceToOrganogramProvider)
        {
            this.logger = logger;
            this.grpcAssignResourceToOrganogramProvider = grpcAssignResourceToOrganogramProvider;
        }

        /// <summary>
        /// Registers this call as the single target; a later connection takes over, and this call's
        /// exit clears the writer only if it was not replaced.
        /// </summary>
        public override async Task AssignResourceToOrganogramStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcAssignResourceToOrganogramRequest> responseStream, ServerCallContext context)
        {
            SetAssignResourceToOrganogramStream(responseStream);
            logger.Info("AssignResourceToOrganogram stream connected.");

            try
            {
                // Holding the call open keeps the writer usable until the client cancels.
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                ClearAssignResourceToOrganogramStream(responseStream);
                logger.Info("AssignResourceToOrganogram stream disconnected.");
            }
        }

        private void SetAssignResourceToOrganogramStream(IServerStreamWriter<GrpcAssignResourceToOrganogramRequest> responseStream)
        {
            lock (assignResourceToOrganogramStreamLock)
            {
                currentAssignResourceToOrganogramStream = responseStream;
                grpcAssignResourceToOrganogramProvider.SetGrpcStream(responseStream);
            }
        }

        private void ClearAssignResourceToOrganogramStream(IServerStreamWriter<GrpcAssignResourceToOrganogramRequest> responseStream)
        {
            lock (assignResourceToOrganogramStreamLock)
            {
                if (!ReferenceEquals(currentAssignResourceToOrganogramStream, responseStream))
                {
                    return;
                }
                currentAssignResourceToOrganogramStream = null;
                grpcAssignResourceToOrganogramProvider.SetGrpcStream(null);
            }
        }

        public async Task SendAssignResourceToOrganogram(GrpcAssignResourceToOrganogramRequest assignResourceToOrganogramRequest)
        {
            // The provider's result is discarded, so a send with no connected client is dropped
            // without notice.
            await grpcAssignResourceToOrganogramProvider.AddMessageToStream(assignResourceToOrganogramRequest);
        }
    }
}
