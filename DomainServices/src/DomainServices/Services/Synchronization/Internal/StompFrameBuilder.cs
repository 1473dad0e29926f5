/*
 * Builds a STOMP text frame: the command line, one "key:value" line per header, a blank line, the
 * body, then a closing NUL character.
 */
using System.Text;
namespace DomainServices.Services.Synchronization.Internal;

using System.Collections.Generic;
using System.Text;

public static class StompFrameBuilder
{
    public static string BuildFrame(string command, Dictionary<string, string> headers = null, string body = "")
    {
        var sb = new StringBuilder();

        // AppendLine adds Environment.NewLine, so the line endings depend on the platform.
        sb.AppendLine(command);

        if (headers != null)
        {
            foreach (var kv in headers)
            {
                sb.AppendLine($"{kv.Key}:{kv.Value}");
            }
        }

        sb.AppendLine();
        sb.Append(body);
        sb.Append('\0');

        return sb.ToString();
    }
}
