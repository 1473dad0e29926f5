/*
 * A BusinessException that keeps the passed original name beside the message.
 */
namespace Common.Exceptions;

public class MapUniqueNameException : BusinessException
{
    public string OriginalName { get; set; }

    public MapUniqueNameException(string message, string originalName) : base(message)
    {
        OriginalName = originalName;
    }
}
