/*
 * Holds per-user message settings as flags for the overview, diary mode and commenting.
 */
namespace DomainServices.Contracts.Messages;
public class MessageUserConfiguration
{
    public bool IsOverviewEnabled { get; set; }

    public bool CanChangeDiaryMode { get; set; }

    public bool StartInDiaryMode { get; set; }

    public bool IsCommentingDisabled { get; set; }
    
    public bool CanPauseOverview { get; set; }
}
