/*
 * Adds a nullable datetime2 ExpirationDate column to the User table and drops it again on
 * rollback.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221012120305_AlterDatabase22")]
    public partial class AlterDatabase22 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column can be added to existing User rows without a default;
            // they hold null.
            migrationBuilder.AddColumn<DateTime>(
               schema: null,
               table: "User",
               name: "ExpirationDate",
               type: "datetime2",
               nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any stored expiration dates.
            migrationBuilder.DropColumn(
                name: "ExpirationDate",
                schema: null,
                table: "User");
        }        

    }
}
