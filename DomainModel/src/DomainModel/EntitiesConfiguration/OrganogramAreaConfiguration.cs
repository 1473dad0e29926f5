/*
 * Configures OrganogramArea: a one-to-one link to a mission through MissionAsOrganogramAreaId, a
 * per-mission unique external key, and indexes used when filtering by mission, station, visibility
 * and soft delete.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class OrganogramAreaConfiguration : IEntityTypeConfiguration<OrganogramArea> 
    {
        public void Configure(EntityTypeBuilder<OrganogramArea> builder)
        {
            // The foreign key sits on OrganogramArea, so deleting that mission deletes this area
            // too.
            builder.HasOne(o => o.MissionAsOrganogramArea)
                   .WithOne(m => m.MissionAsOrganogramArea)
                   .HasForeignKey<OrganogramArea>(o => o.MissionAsOrganogramAreaId)
                   .OnDelete(DeleteBehavior.Cascade);

            // Empty or null ExternalId values are exempt, so only non-empty keys must differ
            // within a mission.
            builder.HasIndex(x => new { x.MissionId, x.ExternalId })
                   .IsUnique()
                   .HasFilter("ExternalId != ''"); 
            builder.Property(x => x.IsHiddenExternally);
            builder.HasIndex(x => x.IsHiddenExternally);
            builder.HasIndex(x => new { x.MissionId, x.DepartmentStationId });

            builder.HasIndex(x => new { x.DeleteDate, x.ParentAreaId, x.MissionId });
            builder.HasIndex(x => new { x.DeleteDate, x.MissionId });
        }
    }
}
