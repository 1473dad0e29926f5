/*
 * Gives LandmarkObjectContactIncidentPerson a composite key of contact id and preventive FP id.
 * Each pair can appear only once, and neither id alone identifies a row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectContactIncidentPersonConfiguration: IEntityTypeConfiguration<LandmarkObjectContactIncidentPerson>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectContactIncidentPerson> builder)
        {
            builder.HasKey(sc => new { sc.LandmarkObjectContactId, sc.LandmarkObjectPreventiveFPId });
        }
    }
}
