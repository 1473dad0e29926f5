/*
 * Wires MaterialRequest to its requester user and role, approver role, department station,
 * organogram area, priority and history entries; only the history has a collection back on the
 * other side, and the delete rules decide what happens to a request when a related row goes.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MaterialRequestConfiguration : IEntityTypeConfiguration<MaterialRequest>
    {
        public void Configure(EntityTypeBuilder<MaterialRequest> builder)
        {
            // Deleting a user clears RequesterUserId on its requests rather than deleting them, so
            // that key has to be nullable.
            builder.HasOne(x => x.RequesterUser)
                   .WithMany()
                   .HasForeignKey(x => x.RequesterUserId)
                   .OnDelete(DeleteBehavior.SetNull);

            // Removing a request removes its history rows with it.
            builder.HasMany(x => x.History)
                .WithOne(x => x.MaterialRequest)
                .HasForeignKey(x => x.MaterialRequestId)
                .OnDelete(DeleteBehavior.Cascade);

                builder.HasOne(x => x.RequesterRole)
                .WithMany()
                .HasForeignKey(x => x.RequesterRoleId);

            builder.HasOne(x => x.ApproverRole)
                .WithMany()
                .HasForeignKey(x => x.ApproverRoleId); 
            
            builder.HasOne(x => x.DepartmentStation)
               .WithMany()
               .HasForeignKey(x => x.DepartmentStationId);

            builder.HasOne(x => x.OrganogramArea)
                .WithMany()
                .HasForeignKey(x => x.OrganogramAreaId)
                .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(x => x.Priority)
                .WithMany()
                .HasForeignKey(x => x.PriorityId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
