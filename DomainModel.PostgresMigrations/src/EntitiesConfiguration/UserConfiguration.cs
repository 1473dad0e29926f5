/*
 * Configures User relationships, a check constraint, unique (SiteId, Initials) per site and two
 * indexes led by AccountDeactivated.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class UserConfiguration : IEntityTypeConfiguration<User>
    {
        public void Configure(EntityTypeBuilder<User> builder)
        {
            // Deleting a user keeps its MaterialRequestHistory rows and sets their ChangedByUserId
            // to NULL.
            builder.HasMany<MaterialRequestHistory>()
                .WithOne(e => e.ChangedByUser)
                .HasForeignKey(e => e.ChangedByUserId)
                .OnDelete(DeleteBehavior.SetNull);
            // AND binds tighter than OR, so a non-null AdministratorUserSubtype is accepted only
            // when TypeOfUser equals 1; nameof keeps the quoted column names in step with property
            // renames.
            builder.HasCheckConstraint("CHK_User_AdministratorUserSubtype",
                $"\"{nameof(User.AdministratorUserSubtype)}\" IS NULL OR \"{nameof(User.AdministratorUserSubtype)}\" IS NOT NULL AND \"{nameof(User.TypeOfUser)}\" = {1}");
            builder.HasIndex(x => new { x.SiteId, x.Initials}).IsUnique();
            builder.HasIndex(n => n.AccountDeactivated);
            builder.HasIndex(n => new
            {
                n.AccountDeactivated,
                n.TypeOfUser
            });
        }
    }
}
