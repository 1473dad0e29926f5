/*
 * Declares the EF Core mapping class for ActiveDirectoryGroupCache; its Configure leaves the
 * builder untouched, so this class adds no keys, indexes or relationships of its own.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public partial class ActiveDirectoryGroupCacheConfiguration : IEntityTypeConfiguration<ActiveDirectoryGroupCache>
    {
        public void Configure(EntityTypeBuilder<ActiveDirectoryGroupCache> builder)
        {
        }

        public ActiveDirectoryGroupCacheConfiguration()
        {
        }
    }
}
