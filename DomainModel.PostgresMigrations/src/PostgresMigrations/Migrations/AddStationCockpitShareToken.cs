/*
 * Creates the PostgreSQL table that stores share tokens for department stations, each tied to a
 * station and a site and carrying optional hub metadata columns. Up builds the table with two
 * cascading foreign keys, then indexes both foreign key columns; Down drops the table again. The
 * DepartmentStation and Site tables must already exist in the public schema before Up runs.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260923120000_AddStationCockpitShareToken")]
    public partial class AddStationCockpitShareToken : Migration
    {
        /// <summary>
        /// Builds the table and its constraints first, then the indexes, because CreateIndex needs
        /// the table to exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id and the four date columns get database defaults, so rows inserted without them
            // still receive a random uuid and the current UTC time. UseCount and IsActive are
            // non-null with no default, so every insert must supply them. The seven hub columns
            // are nullable and can stay empty.
            migrationBuilder.CreateTable(
                name: "StationCockpitShareTokens",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Token = table.Column<string>(type: "character varying(500)", maxLength: 500, nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                    SettingsJson = table.Column<string>(type: "text", nullable: true),
                    CreatedByUserId = table.Column<Guid>(type: "uuid", nullable: false),
                    UseCount = table.Column<int>(type: "integer", nullable: false),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    HubClusterId = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: true),
                    HubPropagationId = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: true),
                    HubSourceNode = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: true),
                    HubTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    HubOwnerNode = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: true),
                    HubShareId = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: true),
                    HubEntityId = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the Id uuid alone; the Token string is not part of it.
                    table.PrimaryKey("PK_StationCockpitShareTokens", x => x.Id);
                    // The name ends in a tilde because PostgreSQL limits identifiers to 63
                    // characters. Cascade means that deleting a DepartmentStation row also deletes
                    // all of its share tokens.
                    table.ForeignKey(
                        name: "FK_StationCockpitShareTokens_DepartmentStation_DepartmentStati~",
                        column: x => x.DepartmentStationId,
                        principalSchema: "public",
                        principalTable: "DepartmentStation",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This is a second cascade path: deleting a Site row also removes its tokens,
                    // independently of the station link.
                    table.ForeignKey(
                        name: "FK_StationCockpitShareTokens_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // PostgreSQL does not index foreign key columns on its own. This index serves lookups
            // by station and the cascade deletes from DepartmentStation.
            migrationBuilder.CreateIndex(
                name: "IX_StationCockpitShareTokens_DepartmentStationId",
                schema: "public",
                table: "StationCockpitShareTokens",
                column: "DepartmentStationId");

            // Serves the same purpose for SiteId, covering lookups by site and cascade deletes
            // from Site.
            migrationBuilder.CreateIndex(
                name: "IX_StationCockpitShareTokens_SiteId",
                schema: "public",
                table: "StationCockpitShareTokens",
                column: "SiteId");
        }

        /// <summary>
        /// Reverses Up and discards every stored token.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes and foreign keys, so they need no
            // separate drop calls.
            migrationBuilder.DropTable(name: "StationCockpitShareTokens", schema: "public");
        }
    }
}
