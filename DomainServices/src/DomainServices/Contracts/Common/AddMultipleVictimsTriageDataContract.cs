/*
 * Holds the victim counts for one gender/age group, with one integer per triage category, all
 * starting at zero.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Common;

public class AddMultipleVictimsTriageDataContract
{
    public int TC1 { get; set; }

    public int TC2 { get; set; }

    public int TC3 { get; set; }

    public int TC4 { get; set; }

    public int Dead { get; set; }

    /// <summary>
    /// Receives the count for VictimTriageEnum.None.
    /// </summary>
    public int Unknown { get; set; }

    public int Involved { get; set; }

    public int PsychosocialSupport { get; set; }

    /// <summary>
    /// Maps each triage value to its counter and overwrites that counter with count, so two calls
    /// with First keep only the second count. Any value without a case throws ArgumentException
    /// naming the value. Negative counts are stored as given.
    /// </summary>
    public void SetTriageCount(VictimTriageEnum triageEnum, int count)
    {
        switch (triageEnum)
        {
            case VictimTriageEnum.First:
                TC1 = count;
                break;
            case VictimTriageEnum.Second:
                TC2 = count;
                break;
            case VictimTriageEnum.Third:
                TC3 = count;
                break;
            case VictimTriageEnum.Fourth:
                TC4 = count;
                break;
            case VictimTriageEnum.Dead:
                Dead = count;
                break;
            case VictimTriageEnum.None:
                Unknown = count;
                break;
            case VictimTriageEnum.Involved:
                Involved = count;
                break;
            case VictimTriageEnum.PsychosocialSupport:
                PsychosocialSupport = count;
                break;
            default:
                throw new ArgumentException($"Invalid value of {nameof(triageEnum)}:{triageEnum}");
        }
    }
}
