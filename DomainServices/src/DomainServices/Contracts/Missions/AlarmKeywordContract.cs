/*
 * Describes an alarm keyword: its name, an optional mission type or flattened category-and-type,
 * and a flag for danger to life.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Missions;

public class AlarmKeywordContract
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? Keyword { get; set; }
    public MissionTypeEnum? MissionType { get; set; }
    public MissionCategoryAndTypeFlattened? MissionCategoryAndType { get; set; }
    public bool IsLifeInDanger { get; set; }
}
