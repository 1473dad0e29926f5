/*
 * Declares a one-to-one link between LandmarkObjectFireDepartment and LandmarkObject. No foreign
 * key is named, so EF Core picks the dependent side and its key by convention.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
  public class LandmarkObjectFireDepartmentConfiguration : IEntityTypeConfiguration<LandmarkObjectFireDepartment>
  {
    public void Configure(EntityTypeBuilder<LandmarkObjectFireDepartment> builder)
    {
      builder.HasOne(x => x.LandmarkObject)
          .WithOne(x => x.LandmarkObjectFireDepartment);
    }
  }
}
