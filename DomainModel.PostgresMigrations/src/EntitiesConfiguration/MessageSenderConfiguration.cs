/*
 * Limits each message sender row to at most one kind of source in the database, and indexes role,
 * station and mission together.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MessageSenderConfiguration : IEntityTypeConfiguration<MessageSender>
    {
        public void Configure(EntityTypeBuilder<MessageSender> builder)
        {
            // Same summing rule as for receivers, but with four terms: a DepartmentStationId
            // without RoleId adds nothing, so a station alone plus MissionResourceId sums to 1 and
            // passes.
            builder.HasCheckConstraint("CHK_MessageSender_SingleSenderType", @"
                    (
                      CASE WHEN ""MissionResourceId"" IS NULL THEN 0 ELSE 1 END 
                        + 
                      CASE WHEN ""OrganogramAreaId"" IS NULL THEN 0 ELSE 1 END
                        +

                      CASE WHEN (""RoleId"" IS NOT NULL AND ""DepartmentStationId"" IS NULL) THEN 1 ELSE 0 END
                        +
                      CASE WHEN (""RoleId"" IS NOT NULL AND ""DepartmentStationId"" IS NOT NULL) THEN 1 ELSE 0 END 
                    ) <= 1");

            builder.HasIndex(n => new { n.RoleId, n.DepartmentStationId, n.MissionId });
        }
    }
}
