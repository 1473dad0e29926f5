/*
 * Configures users: links material request history to the user who changed it, limits the
 * administrator subtype by a check constraint, and indexes initials and deactivation.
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
            // When a user is deleted, the ChangedByUserId of each linked history row is set to
            // null, so the history rows stay in place.
            builder.HasMany<MaterialRequestHistory>()
                .WithOne(x => x.ChangedByUser)
                .HasForeignKey(x => x.ChangedByUserId)
                .OnDelete(DeleteBehavior.SetNull);

            // SQL applies AND before OR, so this reads as subtype null or TypeOfUser equal to 1; a
            // row with type 2 and a subtype is rejected.
            builder.HasCheckConstraint("CHK_User_AdministratorUserSubtype", $"[{nameof(User.AdministratorUserSubtype)}] IS NULL OR [{nameof(User.AdministratorUserSubtype)}] IS NOT NULL AND [{nameof(User.TypeOfUser)}] = {1}");

            // Two users on the same site cannot share initials.
            builder.HasIndex(x => new { x.SiteId, x.Initials })
                .IsUnique();
            builder.HasIndex(n => n.AccountDeactivated);
            builder.HasIndex(n => new { n.AccountDeactivated, n.TypeOfUser });
        }
    }
}
