using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250312085055_SentDocumentArchiveSynchronization")]
    public partial class SentDocumentArchiveSynchronization : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
