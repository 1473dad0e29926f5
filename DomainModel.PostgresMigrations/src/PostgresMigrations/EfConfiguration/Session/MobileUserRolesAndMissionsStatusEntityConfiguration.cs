/*
 * Configures the mobile user status entity with an Id key, allows one row per site, department and
 * user combination, and gives site and user their own indexes for filtering by either.
 */
using DomainModel.Entitites;

using Microsoft.EntityFrameworkCore;

using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.PostgresMigrations.EfConfiguration.Session;

public class MobileUserRolesAndMissionsStatusEntityConfiguration
: IEntityTypeConfiguration<MobileUserRolesAndMissionsStatusEntity>
{
    public void Configure(EntityTypeBuilder<MobileUserRolesAndMissionsStatusEntity> builder)
    {


        builder.HasKey(e => e.Id);

        // A second row repeating all three values is rejected by the database when none of them is
        // null.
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
