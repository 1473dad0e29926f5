/*
 * Links each enforcement information row one-to-one with a Mission, with navigations on both
 * sides.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionEnforcementInformationConfiguration : IEntityTypeConfiguration<MissionEnforcementInformation>
    {
        public void Configure(EntityTypeBuilder<MissionEnforcementInformation> builder)
        {
            builder.HasOne(x => x.Mission).WithOne(x => x.MissionEnforcementInformation);
        }
    }
}
