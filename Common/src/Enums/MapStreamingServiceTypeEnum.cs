/*
 * Map streaming request actions numbered 1 to 5, ending with ExpireRequest.
 */
namespace Common.Enums
{
    public enum MapStreamingServiceTypeEnum
    {
        AddRequest = 1,
        AcceptRequest = 2,
        DeclineRequest = 3,
        CancelRequest = 4,
        ExpireRequest = 5
    }
}
