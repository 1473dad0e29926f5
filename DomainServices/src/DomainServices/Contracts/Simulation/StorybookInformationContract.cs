/*
 * Storybook information entry that adds only a hiding Type, which reads Information through this
 * type.
 */
using Common.Enums;

namespace DomainServices.Contracts.Simulation;

public class StorybookInformationContract : StorybookItemContract
{
    public new SimulationItemTypeEnum Type => SimulationItemTypeEnum.Information;
}
