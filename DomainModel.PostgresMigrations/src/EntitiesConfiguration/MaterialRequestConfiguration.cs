/*
 * Configures the links of MaterialRequest: a requester user, requester and approver roles, a
 * department station, and a history list that the request owns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class MaterialRequestConfiguration : IEntityTypeConfiguration<MaterialRequest>
    {
        public void Configure(EntityTypeBuilder<MaterialRequest> builder)
        {
            // SetNull clears RequesterUserId when that user is deleted but keeps the request, so
            // the column must allow null.
            builder
                .HasOne(x => x.RequesterUser)
                .WithMany()
                .HasForeignKey(x => x.RequesterUserId)
                .OnDelete(DeleteBehavior.SetNull);

            // Deleting a request deletes its history rows.
            builder
                .HasMany(x => x.History)
                .WithOne(x => x.MaterialRequest)
                .HasForeignKey(x => x.MaterialRequestId)
                .OnDelete(DeleteBehavior.Cascade);

            // The two role links and the station link set no OnDelete, so EF Core's default for
            // each key's nullability applies.
            builder
                .HasOne(x => x.RequesterRole)
                .WithMany()
                .HasForeignKey(x => x.RequesterRoleId);

            builder
                .HasOne(x => x.ApproverRole)
                .WithMany()
                .HasForeignKey(x => x.ApproverRoleId);

            builder.HasOne(x => x.DepartmentStation)
                .WithMany()
                .HasForeignKey(x => x.DepartmentStationId);
        }
    }
}
