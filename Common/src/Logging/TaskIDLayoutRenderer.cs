/*
 * NLog renderer ${taskid} that writes the id of the currently running Task, or "?" when the code
 * is not running inside a task.
 */
using System.Text;
using System.Threading.Tasks;
using NLog.LayoutRenderers;

namespace Common.Logging
{
    [LayoutRenderer("taskid")]
    public class TaskIDLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, NLog.LogEventInfo logEvent)
        {
            builder.Append(Task.CurrentId.HasValue ? Task.CurrentId.Value.ToString() : "?");
        }
    }
}
