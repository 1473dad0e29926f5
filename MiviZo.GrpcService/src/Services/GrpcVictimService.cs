using MiviZo.GrpcService.Helpers;
using MiviZo.GrpcService.Interfaces;
using Common.Logging;
using DomainServices.Interfaces.Victims;
using Grpc.Core;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.GrpcService.Services
{
    /// <summary>
    /// Victim stream with one writer; on connect, victims changed since the requested offset are
    /// replayed first.
    /// </summary>
    [Authorize]
    public class GrpcVictimService : Victim.VictimBase, IGrpcVictimStreamService
    {
        private readonly ILogger logger;
        private readonly IGrpcStreamProvider<GrpcVictimRequest> grpcStreamProvider;
        private readonly IVictimService victimService;
        private static readonly object streamLock = new object();
        private static IServerStreamWriter<GrpcVictimRequest> currentStream;

        public GrpcVictimService(ILogger logger, IGrpcStreamProvider<GrpcVictimRequest> grpcStreamProvider, IVictimService victimService)
        {
            this.logger = logger;
            this.grpcStreamProvider = grpcStreamProvider;
            this.victimService = victimService;
        }

        /// <summary>
        /// The writer is set before the replay, so live victim sends can interleave with replayed
        /// ones.
        /// </summary>
        public override async Task VictimStream(Google.Protobuf.WellKnownTypes.Empty request, IServerStreamWriter<GrpcVictimRequest> responseStream, ServerCallContext context)
        {
            lock (streamLock)
            {
                currentStream = responseStream;
                SetStream(responseStream);
            }
            logger.Info("Victim stream connected.");

            await SendOldVictimsToDorbevex(context);

            try
            {
                while (!context.CancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(5000, context.CancellationToken);
                }
            }
            finally
            {
                lock (streamLock)
                {
                    if (currentStream == responseStream)
                    {
                        currentStream = null;
                        SetStream(null);
                    }
                }
                logger.Info("Victim stream disconnected.");
            }
        }

        /// <summary>
        /// Any exception stops the replay and fails the call before the stream loop starts.
        /// </summary>
        private async Task SendOldVictimsToDorbevex(ServerCallContext context)
        {
            DateTime offsetDate = StreamHelper.GetOffsetDate(context, logger);
            var victims = await victimService.GetDorbevexVictims(offsetDate);
            logger.Info("Old victims count: " + victims.Count + ".");

            foreach (var victim in victims)
            {
                // The ticks are relabelled as UTC without conversion, because
                // Timestamp.FromDateTime rejects non-UTC kinds.
                await SendVictimToDorbevex(new GrpcVictimRequest
                {
                    Number = victim.Number,
                    HospitalObjectId = victim.HospitalObjectId.ToString(),
                    MissionId = victim.MissionId.ToString(),
                    MissionExternalId = victim.MissionExternalId ?? "",
                    HospitalObjectExternalId = victim.HospitalObjectExternalId,
                    ModifiedDate = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(new DateTime(victim.ModifiedDate.Ticks, DateTimeKind.Utc)),
                    TransportResourceId = victim.TransportResourceId.ToString(),
                    TransportResourceExternalId = victim.TransportResourceExternalId
                });
            }
        }

        /// <summary>
        /// Logs only when a writer accepted the write.
        /// </summary>
        public async Task SendVictimToDorbevex(GrpcVictimRequest grpcVictimRequest)
        {
            if (await grpcStreamProvider.AddMessageToStream(grpcVictimRequest))
            {
                logger.Info("Victim " + grpcVictimRequest.Number + " sent to Branemex via gRPC.");
            }
        }

        private void SetStream(IServerStreamWriter<GrpcVictimRequest> responseStream)
        {
            grpcStreamProvider.SetGrpcStream(responseStream);
        }
    }
}
