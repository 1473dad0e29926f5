/*
 * Gives LandmarkObjectContactIncidentPerson a composite primary key, so each pairing of
 * LandmarkObjectContactId and LandmarkObjectPreventiveFPId can be stored only once.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectContactIncidentPersonConfiguration :
    IEntityTypeConfiguration<LandmarkObjectContactIncidentPerson>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectContactIncidentPerson> builder)
        {
            builder.HasKey(sc => new { sc.LandmarkObjectContactId, sc.LandmarkObjectPreventiveFPId });
        }
    }
}
