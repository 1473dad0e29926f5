/*
 * Sets up OrganogramArea's one-to-one link to a mission and adds indexes, some of them unique, for
 * the usual lookups by mission.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class OrganogramAreaConfiguration : IEntityTypeConfiguration<OrganogramArea>
{
    public void Configure(EntityTypeBuilder<OrganogramArea> builder)
    {
        // The foreign key sits on OrganogramArea, so deleting the referenced mission also deletes
        // this area.
        builder.HasOne(o => o.MissionAsOrganogramArea)
            .WithOne(m => m.MissionAsOrganogramArea)
            .HasForeignKey<OrganogramArea>(o => o.MissionAsOrganogramAreaId)
            .OnDelete(DeleteBehavior.Cascade);

        // The filter leaves empty ExternalId values out of the index, so many areas in one mission
        // may have an empty ExternalId. A non-empty one may appear only once per mission.
        builder.HasIndex(x => new { x.MissionId, x.ExternalId }).IsUnique()
            .HasFilter("ExternalId != ''");

        // Naming the property without further settings only makes sure it is mapped, which lets
        // the next line index it.
        builder.Property(x => x.IsHiddenExternally);
        builder.HasIndex(x => x.IsHiddenExternally);

        builder.HasIndex(x => new { x.MissionId, x.DepartmentStationId });

        // Both indexes begin with DeleteDate, so they help queries that filter on DeleteDate first
        // and then on mission or parent area.
        builder.HasIndex(x => new { x.DeleteDate, x.ParentAreaId, x.MissionId });
        builder.HasIndex(x => new { x.DeleteDate, x.MissionId });
    }
}
