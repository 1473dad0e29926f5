/*
 * Limits each message receiver row to at most one kind of target in the database, and indexes
 * role, station and mission together for lookups.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MessageReceiverConfiguration : IEntityTypeConfiguration<MessageReceiver>
    {
        public void Configure(EntityTypeBuilder<MessageReceiver> builder)
        {
            // Each CASE adds 1 for a receiver kind in use, and the sum must not exceed 1. RoleId
            // with DepartmentStationId counts once, as one kind; MissionResourceId plus RoleId
            // sums to 2 and is rejected; all nulls sum to 0 and pass.
            builder.HasCheckConstraint("CHK_MessageReciever_SingleReceiverType", @"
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

            builder.HasIndex(n => new { n.RoleId, n.DepartmentStationId, n.MissionId });
        }
    }
}
