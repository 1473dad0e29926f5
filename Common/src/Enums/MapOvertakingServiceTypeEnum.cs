/*
 * Map overtaking request actions numbered 1 to 5, from AddRequest to CancelRequest.
 */
namespace Common.Enums
{
    public enum MapOvertakingServiceTypeEnum
    {
        AddRequest = 1,
        AcceptRequest = 2,
        RejectRequest = 3,
        RemoveRequest = 4,
        CancelRequest = 5,
    }
}
