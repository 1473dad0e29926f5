/*
 * Carries the option lists a keyword form needs: mission types as enum contracts and mission
 * priorities as base entities.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.AlarmKeywords;

public class AlarmkeywordGetFormContract
{
    public IEnumerable<EnumContract<MissionTypeEnum>> MissionTypes { get; set; }
    public IEnumerable<BaseEntityContract> MissionPriorities { get; set; }
}
