/*
 * An Entity Framework Core schema migration that adds a nullable uniqueidentifier column named
 * Creator_CreatorDepartmentStationId to both the ResourceGroupTemplate and Resource tables, and
 * removes both columns again on rollback.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260601112651_AddCreatorDepartmentStationId")]
    public partial class AddCreatorDepartmentStationId : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the new column can be added to tables that already hold rows without
            // supplying a default value; existing rows simply get NULL.
            migrationBuilder.AddColumn<Guid>(
                name: "Creator_CreatorDepartmentStationId",
                table: "ResourceGroupTemplate",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "Creator_CreatorDepartmentStationId",
                table: "Resource",
                type: "uniqueidentifier",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback drops the same two columns, so any station ids stored in them are lost.
            migrationBuilder.DropColumn(
                name: "Creator_CreatorDepartmentStationId",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "Creator_CreatorDepartmentStationId",
                table: "Resource");
        }
    }
}
