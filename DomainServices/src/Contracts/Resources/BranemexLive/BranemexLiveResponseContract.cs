/*
 * Generic envelope: success flag, error text and the typed response payload.
 */
namespace Contracts.Resources.BranemexLive;

public class BranemexLiveResponseContract<T>
{
    public bool Success { get; set; }

    public string Error { get; set; }

    public T Response { get; set; }
}
