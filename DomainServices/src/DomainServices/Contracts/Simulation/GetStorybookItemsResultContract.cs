/*
 * Result of a storybook item query, holding messages, events and information entries in three
 * separate lists that whoever builds the result must assign.
 */
using System.Collections.Generic;
using Interfaces.CommonServices;

namespace DomainServices.Contracts.Simulation;

public class GetStorybookItemsResultContract : ICacheableEntity<GetStorybookItemsFilterContract>
{
    public List<StorybookMessageContract> Messages { get; set; } = null!;
    public List<StorybookEventContract> Events { get; set; } = null!;
    public List<StorybookInformationContract> Information { get; set; } = null!;
}
