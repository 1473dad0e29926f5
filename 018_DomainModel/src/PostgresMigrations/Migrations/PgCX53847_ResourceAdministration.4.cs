using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations;

[DbContext(typeof(Infrastructure.DataContext.DataEntitiesContext))]
[Migration("20260616143812_PgCX53847_ResourceAdministration")]
/// <inheritdoc />
public partial class PgCX53847_ResourceAdministration : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Creates the link table assigning administrative department stations to resource group
        // templates. Each row also carries the site it belongs to.
        migrationBuilder.CreateTable(
            name: "ResourceGroupTemplateAdministrativeDepartmentStation",
            columns: table => new
            {
                ResourceGroupTemplateId = table.Column<int>(type: "integer", nullable: false),
                AdministrativeDepartmentStationId = table.Column<Guid>(type: "uuid", nullable: false),
                SiteId = table.Column<int>(type: "integer", nullable: false)
            },
            constraints: table =>
            {
                // The composite key allows a station to be linked only once per template. The same
                // station can still be linked to many templates, and one template can have many
                // stations.
                table.PrimaryKey("PK_ResourceGroupTemplateAdministrativeDepartmentStation", x => new { x.ResourceGroupTemplateId, x.AdministrativeDepartmentStationId });
                // PostgreSQL limits identifiers to 63 bytes, so the long constraint names end in a
                // tilde and stay unique through their distinct prefixes.
                table.ForeignKey(
                    name: "FK_ResourceGroupTemplateAdministrativeDepartmentStation_Depart~",
                    column: x => x.AdministrativeDepartmentStationId,
                    principalSchema: "public",
                    principalTable: "DepartmentStation",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                // Restrict blocks deleting a station or template while any link still references
                // it. Callers must remove the links first.
                table.ForeignKey(
                    name: "FK_ResourceGroupTemplateAdministrativeDepartmentStation_Resour~",
                    column: x => x.ResourceGroupTemplateId,
                    principalSchema: "public",
                    principalTable: "ResourceGroupTemplate",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                // Cascade deletes every link of a site together with that site.
                table.ForeignKey(
                    name: "FK_ResourceGroupTemplateAdministrativeDepartmentStation_Site_S~",
                    column: x => x.SiteId,
                    principalSchema: "public",
                    principalTable: "Site",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            },
            schema: "public");
    }
}
