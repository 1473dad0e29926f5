/*
 * Uses a database check to allow at most one kind of receiver on each simulation message receiver
 * row.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class SimulationMessageReceiverConfiguration : IEntityTypeConfiguration<SimulationMessageReceiver>
{
    public void Configure(EntityTypeBuilder<SimulationMessageReceiver> builder)
    {
        // Each CASE adds 1 for one kind of receiver, and the total must be 1 or less. The three
        // role and department cases exclude each other, so a role with a department counts once.
        // For example, RoleId 2 with DepartmentStationId 3 gives 1, which passes.
        // MissionResourceId 5 with RoleId 2 gives 2, which fails. A row with every column null
        // gives 0 and also passes.
        builder.HasCheckConstraint("CHK_SimulationMessageReciever_SingleReceiverType", @"
                    (
                      CASE WHEN ""MissionResourceId"" IS NULL THEN 0 ELSE 1 END 
                        + 
                      CASE WHEN ""OrganogramAreaId"" IS NULL THEN 0 ELSE 1 END
                        +
                      CASE WHEN (""RoleId"" IS NOT NULL AND ""DepartmentStationId"" IS NULL) THEN 1 ELSE 0 END
                        +
                      CASE WHEN (""RoleId"" IS NOT NULL AND ""DepartmentStationId"" IS NOT NULL) THEN 1 ELSE 0 END 
                        + 
                      CASE WHEN (""RoleId"" IS NULL AND ""DepartmentStationId"" IS NOT NULL) THEN 1 ELSE 0 END 
                    ) <= 1");
    }
}
