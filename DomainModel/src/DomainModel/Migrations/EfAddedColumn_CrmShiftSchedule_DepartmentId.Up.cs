/*
 * Adds an optional department link to CrmShiftSchedule when this migration is applied: first a
 * nullable nvarchar(128) column, then a foreign key from it to Company_Department.ItemId.
 */
#nullable disable


using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations;

/// <inheritdoc />
public partial class EfAddedColumn_CrmShiftSchedule_DepartmentId : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so existing schedule rows stay valid without a department.
        migrationBuilder.AddColumn<string>(
            name: "DepartmentId",
            table: "CrmShiftSchedule",
            type: "nvarchar(128)",
            maxLength: 128,
            nullable: true);

        // Must follow AddColumn, since the constraint needs the column. Restrict makes deleting a
        // still-referenced department fail instead of cascading.
        migrationBuilder.AddForeignKey(
            name: "FK_CrmShiftSchedule_Company_Department_DepartmentId",
            table: "CrmShiftSchedule",
            column: "DepartmentId",
            principalTable: "Company_Department",
            principalColumn: "ItemId",
            onDelete: ReferentialAction.Restrict);
    }
}
