/*
 * Maps User for Entity Framework Core with a history relationship, a check constraint and indexes.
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
            // to null.
            builder.HasMany<MaterialRequestHistory>()
                   .WithOne(x => x.ChangedByUser)
                   .HasForeignKey(x => x.ChangedByUserId)
                   .OnDelete(DeleteBehavior.SetNull);


            // AND binds before OR, so a non-null AdministratorUserSubtype is allowed only when
            // TypeOfUser is 1, and a row with TypeOfUser 2 and a subtype set is rejected.
            builder.HasCheckConstraint("CHK_User_AdministratorUserSubtype", string.Format("[{0}] IS NULL OR [{1}] IS NOT NULL AND [{2}] = {3}", "AdministratorUserSubtype", "AdministratorUserSubtype", "TypeOfUser", 1));

            builder.HasIndex(x => new { x.SiteId, x.Initials })
                .IsUnique();

            builder.HasIndex(n => n.AccountDeactivated);

            builder.HasIndex(n => new { n.AccountDeactivated, n.TypeOfUser });
        }
    }
}
