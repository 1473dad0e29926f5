/*
 * Uses a database check to allow at most one kind of sender on each simulation message sender row.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class SimulationMessageSenderConfiguration : IEntityTypeConfiguration<SimulationMessageSender>
{
    public void Configure(EntityTypeBuilder<SimulationMessageSender> builder)
    {
        // Unlike the receiver check, this one has no case for a department without a role. For
        // example, MissionResourceId 5 with only DepartmentStationId 3 gives 1, which passes.
        // MissionResourceId 5 with RoleId 2 gives 2, which fails.
        builder.HasCheckConstraint("CHK_SimulationMessageSender_SingleSenderType", @"
                    (
                      CASE WHEN ""MissionResourceId"" IS NULL THEN 0 ELSE 1 END 
                        + 
                      CASE WHEN ""OrganogramAreaId"" IS NULL THEN 0 ELSE 1 END
                        +

                      CASE WHEN (""RoleId"" IS NOT NULL AND ""DepartmentStationId"" IS NULL) THEN 1 ELSE 0 END
                        +
                      CASE WHEN (""RoleId"" IS NOT NULL AND ""DepartmentStationId"" IS NOT NULL) THEN 1 ELSE 0 END 
                    ) <= 1");
    }
}
