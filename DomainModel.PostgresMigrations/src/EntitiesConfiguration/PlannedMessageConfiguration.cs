/*
 * Links each planned message to two senders of the same type.
 */
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class PlannedMessageConfiguration : IEntityTypeConfiguration<PlannedMessage>
{
    public void Configure(EntityTypeBuilder<PlannedMessage> builder)
    {
        // WithMany() with no argument adds no collection of messages on the sender side. Restrict
        // blocks deleting a sender who is still the original sender of a planned message.
        builder.HasOne(p => p.OriginalSender)
            .WithMany()
            .HasForeignKey(p => p.OriginalSenderId)
            .OnDelete(DeleteBehavior.Restrict);

        // The current sender is a separate foreign key, and the Restrict rule applies to it as
        // well.
        builder.HasOne(p => p.CurrentSender)
            .WithMany()
            .HasForeignKey(p => p.CurrentSenderId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
