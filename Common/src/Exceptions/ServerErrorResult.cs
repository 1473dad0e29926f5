/*
 * Holds only an error identifier string for a server error response.
 */
namespace Common.Exceptions;

public class ServerErrorResult
{
    public string ErrorID { get; set; }
}
