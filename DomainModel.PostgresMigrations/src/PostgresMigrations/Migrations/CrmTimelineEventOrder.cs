/*
 * Adds a nullable integer EventOrder column to the CrmTimelineEvent and CrmTask tables in the
 * public schema, and Down drops both again so the two methods mirror each other.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Npgsql.EntityFrameworkCore.PostgreSQL.Migrations;
using DomainModel.PostgresMigrations;
using DomainModel;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260407152708_CrmTimelineEventOrder")]
    public partial class CrmTimelineEventOrder : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so rows already in the table get NULL and need no default
            // value.
            migrationBuilder.AddColumn<int>(
                name: "EventOrder",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "integer",
                nullable: true);

            // CrmTask receives the same column with the same type and nullability.
            migrationBuilder.AddColumn<int>(
                name: "EventOrder",
                schema: "public",
                table: "CrmTask",
                type: "integer",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any order values stored since Up ran, so rolling back
            // loses them.
            migrationBuilder.DropColumn(
                name: "EventOrder",
                schema: "public",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "EventOrder",
                schema: "public",
                table: "CrmTask");
        }
    }
}
