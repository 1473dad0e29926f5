/*
 * Registers ActiveDirectoryUserCache with EF Core but adds no mappings, so conventions alone
 * decide its table, key and columns.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ActiveDirectoryUserCacheConfiguration : IEntityTypeConfiguration<ActiveDirectoryUserCache>
{
    public void Configure(EntityTypeBuilder<ActiveDirectoryUserCache> builder)
    {
    }
}
