/*
 * Makes LandmarkObjectManagerTask.Number a PostgreSQL identity column, so the database generates
 * its values on insert.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace DomainModel.EntitiesConfiguration
{
  public class LandmarkObjectManagerTaskConfiguration : IEntityTypeConfiguration<LandmarkObjectManagerTask>
  {
    public void Configure(EntityTypeBuilder<LandmarkObjectManagerTask> builder)
    {
      builder.Property(x => x.Number) .UseIdentityColumn(); // PostgreSQL
      // Ignoring Number after save keeps updates from writing a changed value over the generated
      // one.
      builder.Property(x => x.Number)
          .Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);
    }
  }
}
