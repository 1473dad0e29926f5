/*
 * Plain data holder for an organogram area: its id, optional symbol id, abbreviation, symbol label
 * and optional area type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceOrganogramAreaContract {
    public Guid Id { get; set; }
    public Guid? SymbolId { get; set; }
    public string Abbreviation { get; set; }
    public string SymbolLabel { get; set; }
    public OrganogramAreaTypeEnum? Type { get; set; }
}
