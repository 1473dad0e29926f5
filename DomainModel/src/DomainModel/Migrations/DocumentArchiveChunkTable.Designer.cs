using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20250313192306_DocumentArchiveChunkTable")]
public partial class DocumentArchiveChunkTable : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

}
