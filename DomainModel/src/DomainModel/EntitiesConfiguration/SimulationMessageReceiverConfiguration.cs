/*
 * A check constraint lets a simulation message receiver have at most one kind of receiver. It may
 * also have none.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;

namespace DomainModel.EntitiesConfiguration;

public class SimulationMessageReceiverConfiguration : IEntityTypeConfiguration<SimulationMessageReceiver>
{
    public void Configure(EntityTypeBuilder<SimulationMessageReceiver> builder)
    {
        // Each CASE adds 1 for one receiver kind. The three RoleId/DepartmentStationId cases
        // cannot match at the same time, so their sum is at most 1. With MissionResourceId and
        // OrganogramAreaId both set, the sum is 2 and the row is rejected, and with every column
        // null it is 0 and allowed.
        builder.HasCheckConstraint("CHK_SimulationMessageReciever_SingleReceiverType", @"
                    (
                      CASE WHEN [MissionResourceId] IS NULL THEN 0 ELSE 1 END 
                        + 
                      CASE WHEN [OrganogramAreaId] IS NULL THEN 0 ELSE 1 END
                        +
                      CASE WHEN ([RoleId] IS NOT NULL AND [DepartmentStationId] IS NULL) THEN 1 ELSE 0 END
                        +
                      CASE WHEN ([RoleId] IS NOT NULL AND [DepartmentStationId] IS NOT NULL) THEN 1 ELSE 0 END 
                        + 
                      CASE WHEN ([RoleId] IS NULL AND [DepartmentStationId] IS NOT NULL) THEN 1 ELSE 0 END 
                    ) <= 1");
    }
}
