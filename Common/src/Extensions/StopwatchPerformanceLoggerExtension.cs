/*
 * Times a run of steps. The constructor logs a start line and starts the clock. Each AddEntry logs
 * the milliseconds and ticks since the previous entry, raises the line through OnAddEntry, stores
 * it and restarts the clock. Finish logs a stop line and returns every stored line as one text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Common.Extensions;

public class StopwatchPerformanceLoggerExtension
{
    private string title;

    public event EventHandler<string> OnAddEntry;

    private Stopwatch stopWatch = new();
    private List<string> logEntries = [];

    public StopwatchPerformanceLoggerExtension(string title)
    {
        this.title = title;
        this.logEntries.Add($"{title} {DateTime.UtcNow} start");
        this.stopWatch.Start();
    }

    public void AddEntry(string entryMessage)
    {
        this.stopWatch.Stop();
        var stopWatchElapstedMs = this.stopWatch.ElapsedMilliseconds;
        var stopWatchElapstedTicks = this.stopWatch.ElapsedTicks;
        var entryLogString = $"{this.title} {DateTime.UtcNow} {entryMessage} ms: {stopWatchElapstedMs}, ticks:{stopWatchElapstedTicks}";

        this.OnAddEntry?.Invoke(this, entryLogString);

        this.logEntries.Add(entryLogString);
        this.stopWatch.Restart();
    }

    public string Finish()
    {
        this.stopWatch.Stop();
        this.logEntries.Add($"{this.title} {DateTime.UtcNow} stop");

        var sb = new StringBuilder();

        sb.AppendLine();

        foreach (var entry in this.logEntries)
        {
            sb.AppendLine(entry);
        }

        // Because the list is cleared, a second Finish returns only a blank line and its own stop
        // line.
        this.logEntries.Clear();

        return sb.ToString();
    }
}
