/*
 * Turns exceptions and request routes into log text and makes random error numbers.
 * BuildExceptionDetailsMessage writes an exception's type, message, source, stack and target site.
 * For type-load errors it then adds each loader failure, and it recurses down the inner exception
 * chain.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;

namespace Common.Exceptions;

public class ExceptionHelper
{
    /// <summary>
    /// Vytvoří client-friendly zprávu obsahující informace o výjimce a o jejích podřízených výjimkách
    /// </summary>
    /// <param name="x">Výjimka</param>
    /// <param name="additionalMessage">Další informace k výjimce</param>
    /// <param name="displayForUser">True pokud se bude výjimka zobrazovat uživateli, false pokud jen v detailu</param>
    public static string BuildExceptionDetailsMessage(Exception x, string additionalMessage = "", bool? displayForUser = false)
    {
        var entry = Environment.NewLine + "Type: " + x.GetType().Name;
        entry += Environment.NewLine + "Message: " + x.Message;
        entry += Environment.NewLine + "Source: " + x.Source;
        entry += Environment.NewLine + "Stack Trace:" + Environment.NewLine + x.StackTrace;
        entry += Environment.NewLine + "TargetSite: " + x.TargetSite?.ToString();

        // Only a null flag drops this line; the default false still prints "Displayed for user:
        // False".
        if (displayForUser.HasValue)
        {
            entry += Environment.NewLine + "Displayed for user: " + displayForUser;
        }

        if (!string.IsNullOrEmpty(additionalMessage))
        {
            entry += Environment.NewLine + "Additional message: " + additionalMessage;
        }

        // Each loader exception adds its message, then its FusionLog if it is a
        // FileNotFoundException with one, then a blank line.
        if (x is ReflectionTypeLoadException)
        {
            var ex = x as ReflectionTypeLoadException;
            if (ex.LoaderExceptions.Any())
            {
                var sb = new StringBuilder();
                foreach (var exSub in ex.LoaderExceptions)
                {
                    sb.AppendLine(exSub.Message);
                    if (exSub is FileNotFoundException exFileNotFound)
                    {
                        if (!string.IsNullOrEmpty(exFileNotFound.FusionLog))
                        {
                            sb.AppendLine("Fusion Log:");
                            sb.AppendLine(exFileNotFound.FusionLog);
                        }
                    }
                    sb.AppendLine();
                }
                entry += Environment.NewLine + "==========>>>>>> LOADER EXCEPTIONS:" + sb.ToString();
            }
        }

        if (x.InnerException != null)
        {
            // The recursive call leaves out additionalMessage, so that text appears once at the
            // outermost level, while displayForUser is passed to every level.
            entry += Environment.NewLine + "==========>>>>>> INNER EXCEPTION:" + BuildExceptionDetailsMessage(x.InnerException, displayForUser: displayForUser);
        }

        return entry;
    }

    public static string GenerateHttpContextEntry(HttpContext context)
    {
        var routeData = context.Request.RouteValues;

        // Both the action and the controller route values must exist; otherwise the result is an
        // empty string.
        if (routeData.TryGetValue("action", out var action)
            && routeData.TryGetValue("controller", out var controller))
        {
            return $"Request information: Controller: {controller}, Action: {action}";
        }

        return string.Empty;
    }

    public static string GetRandomErrorNumber(string format = null)
    {
        var random = new Random();
        char[] letters = { 'A', 'B', 'C', 'F', 'G', 'L', 'M', 'U', 'X', 'Y' };

        if (string.IsNullOrEmpty(format))
        {
            // Arguments 0 to 2 are below 1000, argument 3 is below 100 and argument 4 is a letter;
            // the default format ignores argument 0. Example: G, 7, 5 and 12 give "G07-005-012".
            format = "{4}{3:00}-{1:000}-{2:000}";
        }

        return string.Format(format, random.Next(1000), random.Next(1000), random.Next(1000), random.Next(100), letters[random.Next(10)]);
    }
}
