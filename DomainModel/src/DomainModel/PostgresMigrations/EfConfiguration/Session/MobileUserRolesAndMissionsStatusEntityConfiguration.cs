/*
 * Maps the mobile per-user status entity with a primary key and indexes, one of which keeps a
 * single row per site, department and user.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.PostgresMigrations.EfConfiguration.Session;

public class MobileUserRolesAndMissionsStatusEntityConfiguration : IEntityTypeConfiguration<MobileUserRolesAndMissionsStatusEntity>
{
    public void Configure(EntityTypeBuilder<MobileUserRolesAndMissionsStatusEntity> builder)
    {
        builder.HasKey(e => e.Id);

        builder.HasIndex(e => new { e.SiteId, e.DepartmentId, e.UserId })
            .IsUnique();

        builder.HasIndex(e => e.SiteId);
        // A lookup by user alone cannot use the composite index, which starts with site, so the
        // user column gets its own index.
        builder.HasIndex(e => e.UserId);
    }
}
