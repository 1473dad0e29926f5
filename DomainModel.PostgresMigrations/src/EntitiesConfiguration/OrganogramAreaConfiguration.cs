/*
 * Adds indexes for organogram areas, one of which makes an external id unique within a mission.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class OrganogramAreaConfiguration : IEntityTypeConfiguration<OrganogramArea>
{
    public void Configure(EntityTypeBuilder<OrganogramArea> builder)
    {
        // The filter leaves empty ExternalId values out of the index, so any number of areas in
        // one mission may have ''. Two areas in mission 7 with ExternalId "X" conflict.
        builder.HasIndex(x => new { x.MissionId, x.ExternalId })
            .IsUnique()
            .HasFilter("\"ExternalId\" <> ''");

        builder.Property(x => x.IsHiddenExternally);
        builder.HasIndex(x => x.IsHiddenExternally);

        builder.HasIndex(x => new { x.MissionId, x.DepartmentStationId });
        // DeleteDate leads these indexes, which suits queries that filter on it first.
        builder.HasIndex(x => new { x.DeleteDate, x.ParentAreaId, x.MissionId });
        builder.HasIndex(x => new { x.DeleteDate, x.MissionId });
    }
}
