using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;

namespace DomainModel.EntitiesConfiguration;

public class ActiveDirectoryUserCacheConfiguration : IEntityTypeConfiguration<ActiveDirectoryUserCache>
{
}
