/*
 * EF Core migration that, going up, adds four nullable columns to VictimHistory, indexes RoleId
 * and links it by foreign key to Role.Id; going down, it removes all of these in reverse order.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json.Linq;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250411080132_OldValuesToVictimHistory")]
    public partial class OldValuesToVictimHistory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All four columns are nullable, so existing VictimHistory rows need no default values
            // when the columns are added.
            migrationBuilder.AddColumn<string>("Information", "VictimHistory", "nvarchar(max)", nullable: true);
            migrationBuilder.AddColumn<string>("OldValue", "VictimHistory", "nvarchar(max)", nullable: true);
            migrationBuilder.AddColumn<Guid>("OldValueId", "VictimHistory", "uniqueidentifier", nullable: true);
            migrationBuilder.AddColumn<Guid>("RoleId", "VictimHistory", "uniqueidentifier", nullable: true);

            migrationBuilder.CreateIndex("IX_VictimHistory_RoleId", "VictimHistory", "RoleId");

            // With NoAction, deleting a Role that history rows still reference is rejected by the
            // database rather than cascading or nulling those rows.
            migrationBuilder.AddForeignKey("FK_VictimHistory_Role_RoleId", "VictimHistory", "RoleId", "Role", principalColumn: "Id", onDelete: ReferentialAction.NoAction);

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first, then its index, because the RoleId column cannot be
            // dropped while the constraint still uses it.
            migrationBuilder.DropForeignKey("FK_VictimHistory_Role_RoleId", "VictimHistory");

            migrationBuilder.DropIndex("IX_VictimHistory_RoleId", "VictimHistory");

            migrationBuilder.DropColumn("Information", "VictimHistory");
            migrationBuilder.DropColumn("OldValue", "VictimHistory");
            migrationBuilder.DropColumn("OldValueId", "VictimHistory");
            migrationBuilder.DropColumn("RoleId", "VictimHistory");
        }
    }
}
