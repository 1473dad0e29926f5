/*
 * Declares asynchronous operations that add, accept, reject and cancel Cul overtaking requests,
 * each reporting success as a boolean.
 */
namespace DomainServices.Interfaces.Maps.Access;

public interface ICulOvertakingRequestService
{
    Task<bool> TryAddRequestAsync(Guid requestedUserId, Guid mapId);
    Task<bool> TryAcceptRequestAsync();
    Task<bool> TryAcceptRequestByKeyAsync(Guid requestedUserId);
    Task<bool> TryRejectRequestAsync();
    Task<bool> TryCancelRequestAsync(Guid requestedUserId);
}
