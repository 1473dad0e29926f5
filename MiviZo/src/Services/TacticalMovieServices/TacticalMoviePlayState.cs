/*
 * Holds the playback state of a tactical movie: its time window, its speed and autoplay settings,
 * its play state, and the playhead time. The playhead starts as null and is set to StartTime on
 * the first AdvancePlayHead call. Each call then moves it forward by a step, and can multiply that
 * step by the numeric value of the Speed enum. Error builds a state that only marks a failure.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Enums;

namespace MiviZo.Services.TacticalMovieServices;

public sealed record TacticalMoviePlayState
{
    public TacticalMoviePlayState(DateTime StartTime, DateTime EndTime)
    {
        this.StartTime = StartTime;
        this.EndTime = EndTime;

        this.Speed = ETacticalMovieSpeed.Normal;

        this.State = ETacticalMoviePlayState.Stopped;
    }

    public DateTime StartTime { get; init; }
    public DateTime EndTime { get; init; }
    public List<EnumContract<ETacticalMovieSpeed>> SpeedContract
    {
        // Built again on every read, so it always lists the current members of the speed enum.
        get => Common.EnumHelper.GetEnumContractList<ETacticalMovieSpeed>([]);
    }
    public ETacticalMovieSpeed Speed { get; set; }
    public bool AutoReplay { get; set; }
    public ETacticalMoviePlayState State { get; set; }
    public int PlayHeadStep { get; set; }
    public DateTime? CurrentPlayTime { get; set; }

    public static TacticalMoviePlayState Error()
    {
        // Both ends of the window are the same current UTC time, so this state carries no usable
        // time range.
        var errorState = new TacticalMoviePlayState(DateTime.UtcNow, DateTime.UtcNow)
        {
            State = ETacticalMoviePlayState.Error
        };
        return errorState;
    }

    /// <summary>
    /// The playhead is not limited to EndTime, so repeated calls can move it past the end of the
    /// window. With ms 200 and a Speed whose value is 3, a speeded-up call moves it 600 ms.
    /// </summary>
    public void AdvancePlayHead(int ms, bool speedUp = false)
    {
        CurrentPlayTime ??= StartTime;

        int stepSize = ms;
        if (speedUp)
        {
            int speedFactor = (int)this.Speed;
            stepSize = ms * speedFactor;
        }

        this.CurrentPlayTime = this.CurrentPlayTime.Value.AddMilliseconds(stepSize);
    }
}
