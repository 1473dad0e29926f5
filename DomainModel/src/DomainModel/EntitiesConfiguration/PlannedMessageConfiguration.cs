/*
 * Maps PlannedMessage's two sender references, OriginalSender and CurrentSender.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class PlannedMessageConfiguration : IEntityTypeConfiguration<PlannedMessage>
{
    public void Configure(EntityTypeBuilder<PlannedMessage> builder)
    {
        // WithMany() declares no collection on the sender side. Restrict makes the database refuse
        // to delete a sender that any planned message uses as either sender.
        builder.HasOne(p => p.OriginalSender)
               .WithMany()
               .HasForeignKey(p => p.OriginalSenderId)
               .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne(p => p.CurrentSender)
               .WithMany()
               .HasForeignKey(p => p.CurrentSenderId)
               .OnDelete(DeleteBehavior.Restrict);
    }
}
