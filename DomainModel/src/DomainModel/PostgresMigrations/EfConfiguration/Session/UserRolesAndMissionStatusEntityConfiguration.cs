/*
 * Maps the per-user roles and mission status entity with a primary key, a uniqueness rule and
 * lookup indexes.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.PostgresMigrations.EfConfiguration.Session;

public class UserRolesAndMissionStatusEntityConfiguration : IEntityTypeConfiguration<UserRolesAndMissionsStatusEntity>
{
    public void Configure(EntityTypeBuilder<UserRolesAndMissionsStatusEntity> builder)
    {
        builder.HasKey(e => e.Id);

        // A second row with the same site, department and user is rejected by the database.
        builder.HasIndex(e => new { e.SiteId, e.DepartmentId, e.UserId })
            .IsUnique();

        builder.HasIndex(e => e.SiteId);
        builder.HasIndex(e => e.UserId);
    }
}
