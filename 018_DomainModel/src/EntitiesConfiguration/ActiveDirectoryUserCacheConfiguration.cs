using Common.Linq;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public partial class ActiveDirectoryUserCacheConfiguration : IEntityTypeConfiguration<ActiveDirectoryUserCache>
    {
        /// <summary>
        /// Configure is not in this file; the other partial part must supply it.
        /// </summary>
        public ActiveDirectoryUserCacheConfiguration()
        {
        }
    }
}
