/*
 * Maps synchronization configurations: it bounds the client name length, requires a type, gives
 * both offline timings database defaults, and makes each client name and type pair unique.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
	public class SynchronizationConfigurationConfiguration : IEntityTypeConfiguration<SynchronizationConfiguration>
	{
		public void Configure(EntityTypeBuilder<SynchronizationConfiguration> builder)
		{
			builder.Property(x => x.ClientName)
				.HasMaxLength(450);

			builder.Property(x => x.ConfigurationType)
				.IsRequired();

			// EF leaves the column out when the property still holds 0 on insert, so the row gets
			// 2000 instead.
			builder.Property(x => x.OfflineCheckIntervalInMiliseconds)
				.HasDefaultValue(2000);

			builder.Property(x => x.OfflineCheckTimeoutInMiliseconds)
				.HasDefaultValue(2000);


			// With no filter, every row takes part in the uniqueness check, whatever its values.
			builder.HasIndex(x => new { x.ClientName, x.ConfigurationType })
				.IsUnique(true)
				.HasFilter(null);

		}
	}
}
