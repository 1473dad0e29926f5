/*
 * EF Core migration that deletes every row of the UserRefreshToken table when applied, so existing
 * refresh tokens are discarded; Down is empty, so reverting it restores no rows.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Migrations;

using Microsoft.EntityFrameworkCore;

namespace DomainModel.Migrations;

/// <inheritdoc />
[DbContext(typeof(DataEntitiesContext))]
[Migration("20241209100257_Clear_UserRefreshToken")]
public partial class Clear_UserRefreshToken : Migration {
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder) {
        // Raw SQL rather than a generated operation: SQL Server rejects TRUNCATE on a table that a
        // foreign key references.
        migrationBuilder.Sql("Truncate Table dbo.UserRefreshToken");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder) {
    }
}
