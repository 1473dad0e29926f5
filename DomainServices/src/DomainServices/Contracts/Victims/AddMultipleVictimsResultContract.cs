/*
 * Holds the outcome of adding several victims at once: a count for each of four triage levels,
 * plus dead, involved, psychosocial-support and no-triage counts, a total count and the triage
 * date.
 */
namespace DomainServices.Contracts.Victims;

public class AddMultipleVictimsResultContract
{
    public int FirstTriageVictimsCount { get; set; }

    public int SecondTriageVictimsCount { get; set; }

    public int ThirdTriageVictimsCount { get; set; }

    public int FourthTriageVictimsCount { get; set; }

    public int DeadVictimsCount { get; set; }

    public int NoneTriageVictimsCount { get; set; }

    public int InvolvedVictimsCount { get; set; }

    public int PsychosocialSupportVictimsCount { get; set; }

    public int TotalVictimsCount { get; set; }

    public DateTime TriageDate { get; set; }
}
