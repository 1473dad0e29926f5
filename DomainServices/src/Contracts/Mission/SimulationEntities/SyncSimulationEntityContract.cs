/*
 * Generic wrapper that pairs a simulation payload of type T with a SyncSimulationItemTypeEnum tag
 * naming its kind. FromEntity builds one in a single call and stores the payload as given, without
 * checks.
 */
using Enums;

namespace Contracts.Mission.SimulationEntities
{

    public class SyncSimulationEntityContract<T>
    {
        public T Contract { get; set; }
        public SyncSimulationItemTypeEnum SimulationEntityType { get; set; }

        public static SyncSimulationEntityContract<T> FromEntity(T simulationEntity, SyncSimulationItemTypeEnum simulationEntityType)
        {
            return new()
            {
                Contract = simulationEntity,
                SimulationEntityType = simulationEntityType
            };
        }
    }
}
