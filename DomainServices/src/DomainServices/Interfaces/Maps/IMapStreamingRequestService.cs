using Contracts.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Maps
{
    /// <summary>
    /// Streaming request lifecycle. Each action exists as a direct call and as a FromEvent variant
    /// that applies a request received as an event.
    /// </summary>
    public interface IMapStreamingRequestService
    {
        Task<OperationResultContract> TryAddStreamingRequestAsync(Guid mapId);

        Task<OperationResultContract> TryAddStreamingRequestFromEventAsync(MapStreamingRequestContract contract);

        /// <summary>
        /// Try to accept the streaming request.
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="requestedUserId"></param>
        /// <returns></returns>
        Task<bool> TryAcceptRequestAsync(Guid mapId, Guid requestedUserId);

        /// <summary>
        /// Tries to accept an incoming map streaming request from event.
        /// </summary>
        /// <param name="contract"></param>
        /// <returns></returns>
        Task<bool> TryAcceptRequestFromEventAsync(MapStreamingRequestContract contract);

        /// <summary>
        /// Answers a request with a result contract, unlike the bool-returning Try methods.
        /// </summary>
        Task<OperationResultContract> RespondMapStreamingRequest(RespondMapRequestContract contract);

        Task<bool> TryCancelRequestAsync(Guid mapId);

        Task<bool> TryCancelRequestFromEventAsync(MapStreamingRequestContract contract);

        Task<bool> TryDeclineRequestAsync(Guid mapId, Guid decliningUserId);

        Task<bool> TryDeclineRequestFromEventAsync(MapStreamingRequestContract contract);

        /// <summary>
        /// Let the streaming request from currently edited unused map expire.
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        Task<bool> TryExpireRequestAsync(Guid mapId);

        Task<bool> TryExpireRequestFromEventAsync(MapStreamingRequestContract contract);
    }
}
