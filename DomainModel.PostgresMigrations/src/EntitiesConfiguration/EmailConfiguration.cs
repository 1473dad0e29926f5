/*
 * Gives Email.InboxServerType a database default of POP3. EF Core omits a property left at its CLR
 * default when inserting, so such rows are stored with POP3.
 */
using Common.Enums;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class EmailConfiguration : IEntityTypeConfiguration<Email>
    {
        public void Configure(EntityTypeBuilder<Email> builder)
        {
            builder.Property(p => p.InboxServerType).HasDefaultValue(EmailInServerTypeEnum.POP3);
        }
    }
}
