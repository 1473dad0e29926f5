/*
 * Describes one entry in a victim's change history: which field changed and when, the value and
 * extra information, the user's name and phone, and an optional icon or symbol.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Victims;

public class VictimHistoryContract
{
    public int Index { get; set; }
    public DateTime DateCreated { get; set; }
    public EnumContract<VictimFieldEnum> VictimFieldEnum { get; set; }
    public string? Value { get; set; }
    public string? AdditionalInformation { get; set; }
    public string? UserName { get; set; }
    public string? UserPhone { get; set; }
    public string? Icon { get; set; }
    public Guid? SymbolId { get; set; }
    public string? SymbolLabel { get; set; }
}
