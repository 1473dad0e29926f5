/*
 * Configures the user status entity with an Id key and a unique index over site, department and
 * user. Single-column indexes on site and on user serve lookups by either value alone.
 */
using DomainModel.Entitites;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.PostgresMigrations.EfConfiguration.Session;

public class UserRolesAndMissionStatusEntityConfiguration
    : IEntityTypeConfiguration<UserRolesAndMissionsStatusEntity>
{
    public void Configure(EntityTypeBuilder<UserRolesAndMissionsStatusEntity> builder)
    {
        builder.HasKey(e => e.Id);

        builder.HasIndex(
                e => new
                {
                    e.SiteId,
                    e.DepartmentId,
                    e.UserId
                })
                .IsUnique();
        builder.HasIndex(e => e.SiteId);
        builder.HasIndex(e => e.UserId);
       
    }
}
