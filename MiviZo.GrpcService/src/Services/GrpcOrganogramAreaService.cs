using MiviZo.GrpcService.Interfaces;
using Common.Logging;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.GrpcService.Services
{
    /// <summary>
    /// Hosts three independent live-only streams, each with its own provider and single writer; a
    /// client must open each one it needs.
    /// </summary>
    [Authorize]
    public class GrpcOrganogramAreaService : OrganogramArea.OrganogramAreaBase, IGrpcOrganogramAreaService
    {
        private readonly ILogger logger;
        private readonly IGrpcStreamProvider<GrpcOrganogramAreaStructureRequest> grpcOrganogramAreaStructureProvider;
        private readonly IGrpcStreamProvider<GrpcOrganogramAreaModificationRequest> grpcOrganogramAreaModificationProvider;
        private readonly IGrpcStreamProvider<GrpcOrganogramAreaPositionRequest> grpcOrganogramAreaPositionProvider;
        private static readonly object streamLock = new object();
        private static IServerStreamWriter<GrpcOrganogramAreaStructureRequest> currentStructureStream;
        private static IServerStreamWriter<GrpcOrganogramAreaModificationRequest> currentModificationStream;
        private static IServerStreamWriter<GrpcOrganogramAreaPositionRequest> currentPositionStream;

        public GrpcOrganogramAreaService(ILogger logger, IGrpcStreamProvider<GrpcOrganogramAreaStructureRequest> grpcOrganogramAreaStructureProvider,
            IGrpcStreamProvider<GrpcOrganogramAreaModificationRequest> grpcOrganogramAreaModificationProvider,
            IGrpcStreamProvider<GrpcOrganogramAreaPositionRequest> grpcOrganogramAreaPositionProvider)
        {
            this.logger = logger;
            this.grpcOrganogramAreaStructureProvider = grpcOrganogramAreaStructureProvider;
            this.grpcOrganogramAreaModificationProvider = grpcOrganogramAreaModificationProvider;
            this.grpcOrganogramAreaPositionProvider = grpcOrganogramAreaPositionProvider;
        }

        /// <summary>
        /// Structure updates only. Nothing is replayed, so a client that connects later misses
        /// earlier changes.
        /// </summary>
        public override async Task OrganogramAreaStructureStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcOrganogramAreaStructureRequest> responseStream, ServerCallContext context)
        {
            SetOrganogramAreaStructureStream(responseStream);
            logger.Info("OrganogramAreaStructure stream connected.");

            try
            {
                // The loop only keeps the call alive; sends happen from other callers through the
                // provider.
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                // Clears this provider's writer on disconnect, unless another client has since
                // taken it over.
                lock (streamLock)
                {
                    if (ReferenceEquals(currentStructureStream, responseStream))
                        SetOrganogramAreaStructureStream(null);
                }
                logger.Info("OrganogramAreaStructure stream disconnected.");
            }
        }

        /// <summary>
        /// Same lifecycle as the structure stream, but through the modification provider.
        /// </summary>
        public override async Task OrganogramAreaModificationStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcOrganogramAreaModificationRequest> responseStream, ServerCallContext context)
        {
            SetOrganogramAreaModificationStream(responseStream);
            logger.Info("OrganogramAreaModification stream connected.");

            try
            {
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                // Later modification sends return false until a client reconnects.
                lock (streamLock)
                {
                    if (ReferenceEquals(currentModificationStream, responseStream))
                        SetOrganogramAreaModificationStream(null);
                }
                logger.Info("OrganogramAreaModification stream disconnected.");
            }
        }

        /// <summary>
        /// Same lifecycle again, through the position provider.
        /// </summary>
        public override async Task OrganogramAreaPositionStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcOrganogramAreaPositionRequest> responseStream, ServerCallContext context)
        {
            SetOrganogramAreaPositionStream(responseStream);
            logger.Info("OrganogramAreaPosition stream connected.");

            try
            {
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                // Later position sends are dropped until reconnect.
                lock (streamLock)
                {
                    if (ReferenceEquals(currentPositionStream, responseStream))
                        SetOrganogramAreaPositionStream(null);
                }
                logger.Info("OrganogramAreaPosition stream disconnected.");
            }
        }

        private void SetOrganogramAreaStructureStream(IServerStreamWriter<GrpcOrganogramAreaStructureRequest> responseStream)
        {
            lock (streamLock)
            {
                currentStructureStream = responseStream;
                grpcOrganogramAreaStructureProvider.SetGrpcStream(responseStream);
            }
        }

        private void SetOrganogramAreaModificationStream(IServerStreamWriter<GrpcOrganogramAreaModificationRequest> responseStream)
        {
            lock (streamLock)
            {
                currentModificationStream = responseStream;
                grpcOrganogramAreaModificationProvider.SetGrpcStream(responseStream);
            }
        }

        private void SetOrganogramAreaPositionStream(IServerStreamWriter<GrpcOrganogramAreaPositionRequest> responseStream)
        {
            lock (streamLock)
            {
                currentPositionStream = responseStream;
                grpcOrganogramAreaPositionProvider.SetGrpcStream(responseStream);
            }
        }

        /// <summary>
        /// The three send methods discard the provider result, so undelivered updates are not
        /// reported.
        /// </summary>
        public async Task SendOrganogramAreaStructure(GrpcOrganogramAreaStructureRequest grpcOrganogramAreaStructureRequest)
        {
            await grpcOrganogramAreaStructureProvider.AddMessageToStream(grpcOrganogramAreaStructureRequest);
        }

        public async Task SendOrganogramAreaModification(GrpcOrganogramAreaModificationRequest grpcOrganogramAreaModificationRequest)
        {
            await grpcOrganogramAreaModificationProvider.AddMessageToStream(grpcOrganogramAreaModificationRequest);
        }

        public async Task SendOrganogramAreaPosition(GrpcOrganogramAreaPositionRequest grpcOrganogramAreaPositionRequest)
        {
            await grpcOrganogramAreaPositionProvider.AddMessageToStream(grpcOrganogramAreaPositionRequest);
        }
    }
}
