/*
 * Derives display pieces for a crew count: the total of leaders, group leaders and staff, a
 * slash-joined breakdown, the SCBA value only when above zero, and parentheses for nominal
 * figures. For example, 1, 2 and 6 give Sum 9.
 */
using Common;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceStaffContract {

    public int LeaderCount { get; set; }
    public int GroupLeaderCount { get; set; }
    public int StaffCount { get; set; }
    public int ScbaValue { get; set; }

    public bool IsNominalStaff { get; set; } = false;

    public int Sum => LeaderCount + GroupLeaderCount + StaffCount;
    public string Prefix => IsNominalStaff ? "(" : string.Empty;
    public string Suffix => IsNominalStaff ? ")" : string.Empty;
    public string Scba => ScbaValue > 0 ? $"{ScbaValue}" : string.Empty;
    public string StaffCalculated => FormatCompoundText.Format("/", false, LeaderCount.ToString(), GroupLeaderCount.ToString(), StaffCount.ToString());
}
