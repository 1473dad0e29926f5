/*
 * Adds a check constraint to user type and directory group mappings, so an administrator subtype
 * may be set only when UserType is 1.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class UserTypeActiveDirectoryGroupConfiguration : IEntityTypeConfiguration<UserTypeActiveDirectoryGroup>
    {
        public void Configure(EntityTypeBuilder<UserTypeActiveDirectoryGroup> builder)
        {
            // AND binds before OR, so the test is subtype null or UserType 1; for example,
            // UserType 2 with a subtype set fails on insert or update.
            builder.HasCheckConstraint("CHK_UserTypeActiveDirectoryGroup_AdministratorUserSubtype", $"[{nameof(UserTypeActiveDirectoryGroup.AdministratorUserSubtype)}] IS NULL OR [{nameof(UserTypeActiveDirectoryGroup.AdministratorUserSubtype)}] IS NOT NULL AND [{nameof(UserTypeActiveDirectoryGroup.UserType)}] = {1}");
        }
    }
}
