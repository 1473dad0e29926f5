/*
 * A check constraint limits which receiver kinds a simulation message sender can combine.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;

namespace DomainModel.EntitiesConfiguration;

public class SimulationMessageSenderConfiguration : IEntityTypeConfiguration<SimulationMessageSender>
{
    public void Configure(EntityTypeBuilder<SimulationMessageSender> builder)
    {
        // A sender row passes when at most one of these four sums is 1. They count
        // MissionResourceId, OrganogramAreaId, a role without a department station, and a role
        // with a department station. Example: a role with no station plus an OrganogramAreaId
        // gives 2 and is rejected.
        builder.HasCheckConstraint("CHK_SimulationMessageSender_SingleSenderType", @"
                    (
                      CASE WHEN [MissionResourceId] IS NULL THEN 0 ELSE 1 END 
                        + 
                      CASE WHEN [OrganogramAreaId] IS NULL THEN 0 ELSE 1 END
                        +

                      CASE WHEN ([RoleId] IS NOT NULL AND [DepartmentStationId] IS NULL) THEN 1 ELSE 0 END
                        +
                      CASE WHEN ([RoleId] IS NOT NULL AND [DepartmentStationId] IS NOT NULL) THEN 1 ELSE 0 END 
                    ) <= 1");
    }
}
