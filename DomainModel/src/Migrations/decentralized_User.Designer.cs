using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace
namespace Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20241015101329_decentralized_User")]
public partial class decentralized_User : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    public decentralized_User()
    {
    }
}
