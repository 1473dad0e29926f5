/*
 * Filter for storybook items in one mission, narrowed by search text and carrying an optional
 * cache invalidation key.
 */
using Common.Enums.EntityEnums;
using Interfaces.CommonServices;
using MediatR;
using System;

namespace DomainServices.Contracts.Simulation;

public class GetStorybookItemsFilterContract : ICacheKeyEntity
{
    public Guid MissionId { get; set; }
    public string SearchText { get; set; }
    public long? CacheInvalidationKey { get; set; }
}
