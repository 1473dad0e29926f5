/*
 * Holds takeover input: a main Els mission, the missions taken over with it, and an optional
 * mission type. The single variant carries only the type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Missions;

public class ElsTakeoverInputContract


{
    public Guid MainElsMissionId { get; set; }
    public Guid[] ElsMissionsIds { get; set; }
    public ElsMissionTypeEnum? ElsMissionType { get; set; }

}

public class ElsTakeoverSingleInputContract
{
    public ElsMissionTypeEnum? ElsMissionType { get; set; }
}
