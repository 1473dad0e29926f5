/*
 * Adds three nullable columns to the MissionHistory table when the migration is applied, and drops
 * the same three when it is rolled back. Entity Framework Core runs Up or Down depending on the
 * direction of the migration, and the Migration attribute's identifier fixes its position among
 * the context's migrations.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable
namespace Migrations
{
    [DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Migration("20240827131612_MissionHistory")]
    public partial class MissionHistory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing history rows stay valid and simply get NULL, with no default
            // value needed.
            migrationBuilder.AddColumn<string>(
                name: "Information",
                table: "MissionHistory",
                type: "nvarchar(max)",
                nullable: true
            );

            migrationBuilder.AddColumn<string>(
                name: "OldValue",
                table: "MissionHistory",
                type: "nvarchar(max)",
                nullable: true
            );

            // Only the column is created; no foreign key or index is added for it.
            migrationBuilder.AddColumn<Guid>(
                name: "OldValueId",
                table: "MissionHistory",
                type: "uniqueidentifier",
                nullable: true
            );
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any data written to these columns since Up ran.
            migrationBuilder.DropColumn(name: "Information", table: "MissionHistory");

            migrationBuilder.DropColumn(name: "OldValue", table: "MissionHistory");

            migrationBuilder.DropColumn(name: "OldValueId", table: "MissionHistory");
        }
    }
}
