/*
 * Adds a non-unique index on UserResourceType.UserId, so the rows for one user can be found
 * without scanning the whole table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.Entitites.Security
{
    public class UserResourceTypeConfiguration : IEntityTypeConfiguration<UserResourceType>
    {
        public void Configure(EntityTypeBuilder<UserResourceType> builder)
        {
            builder.HasIndex(e => new
            {
                e.UserId
            });
        }
    }
}
