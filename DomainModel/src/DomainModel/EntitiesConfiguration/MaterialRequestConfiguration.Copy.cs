/*
 * Connects MaterialRequest to its requester, its roles, its station, its area, its priority and
 * its history, and sets what happens to it when a related row is deleted.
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
            // Deleting the user sets RequesterUserId to null and keeps the request. WithMany with
            // no argument means users expose no collection of requests.
            builder.HasOne(x => x.RequesterUser)
                .WithMany()
                .HasForeignKey(x => x.RequesterUserId)
                .OnDelete(DeleteBehavior.SetNull);

            // History entries belong to the request and are deleted with it.
            builder.HasMany(x => x.History)
             .WithOne(x => x.MaterialRequest)
             .HasForeignKey(x => x.MaterialRequestId)
             .OnDelete(DeleteBehavior.Cascade);

            // These role and station links use Entity Framework Core's default delete behavior,
            // which depends on whether the foreign key is nullable.
            builder.HasOne(x => x.RequesterRole)
                .WithMany()
                .HasForeignKey(x => x.RequesterRoleId);

            builder.HasOne(x => x.ApproverRole)
                .WithMany()
                .HasForeignKey(x => x.ApproverRoleId);

            builder.HasOne(x => x.DepartmentStation)
                .WithMany()
                .HasForeignKey(x => x.DepartmentStationId);

            // Like the requester user, a deleted area or priority clears its key on the request
            // and does not remove the request.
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
