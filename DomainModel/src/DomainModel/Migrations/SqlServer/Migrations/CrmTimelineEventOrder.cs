/*
 * Adds a nullable integer EventOrder column to the CrmTimelineEvent and CrmTask tables when
 * applied, and drops both columns when rolled back.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations;

/// <inheritdoc />
[DbContext(typeof(DataEntitiesContext))]
[Migration("20260407152744_CrmTimelineEventOrder")]
public partial class CrmTimelineEventOrder : Migration
{
    /// <inheritdoc />
    protected override void Up( MigrationBuilder migrationBuilder )
    {
        // Nullable, so existing rows need no default and hold NULL until a value is written.
        migrationBuilder.AddColumn<int>(
            name: "EventOrder",
            table: "CrmTimelineEvent",
            type: "int",
            nullable: true );

        // CrmTask gets the same column definition.
        migrationBuilder.AddColumn<int>(
            name: "EventOrder",
            table: "CrmTask",
            type: "int",
            nullable: true );
    }

    /// <inheritdoc />
    protected override void Down( MigrationBuilder migrationBuilder )
    {
        // Rolling back discards any stored EventOrder values.
        migrationBuilder.DropColumn(
            name: "EventOrder",
            table: "CrmTimelineEvent" );

        // Reverses the second AddColumn in Up.
        migrationBuilder.DropColumn(
            name: "EventOrder",
            table: "CrmTask" );
    }
}
