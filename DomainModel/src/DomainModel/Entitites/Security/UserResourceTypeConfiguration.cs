/*
 * Adds a non-unique index on UserId, so one user's rows are found through the index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Entitites.Security;

public class UserResourceTypeConfiguration : IEntityTypeConfiguration<UserResourceType>
{
    public void Configure(EntityTypeBuilder<UserResourceType> builder)
    {
        builder.HasIndex(e => new { e.UserId });
    }
}
