/*
 * Adds three nullable columns to the public.Email table when the migration is applied, and drops
 * the same three when it is rolled back, so Up and Down mirror each other column for column.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260723130334_AddEmailFooterAndDepartmentId")]
    /// <inheritdoc />
    public partial class AddEmailFooterAndDepartmentId : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column can be added to a table that already has rows without a
            // default value, and those existing rows get null.
            migrationBuilder.AddColumn<Guid>(
                name: "DepartmentId",
                schema: "public",
                table: "Email",
                type: "uuid",
                nullable: true);

            // The text type has no length limit, so footer strings need no size check to fit.
            migrationBuilder.AddColumn<string>(
                name: "FooterOrganization",
                schema: "public",
                table: "Email",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "FooterText",
                schema: "public",
                table: "Email",
                type: "text",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column deletes every value stored in it, so rolling back loses any data
            // written since Up ran.
            migrationBuilder.DropColumn(
                name: "DepartmentId",
                schema: "public",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "FooterOrganization",
                schema: "public",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "FooterText",
                schema: "public",
                table: "Email");
        }
    }
}
