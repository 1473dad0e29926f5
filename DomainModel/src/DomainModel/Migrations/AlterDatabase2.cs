/*
 * Defines an Entity Framework Core migration whose forward step does nothing and whose rollback
 * removes a group of landmark-object, contact, fire-department, rescue and mission-resource tables
 * and columns. EF Core calls Up when applying the migration and Down when reverting past it. The
 * two methods do not mirror each other, so applying and then reverting this migration removes
 * schema it never created.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using DomainModel.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20211103135022_AlterDatabase2")]
    public partial class AlterDatabase2 : Migration
    {
        /// <summary>
        /// Up is empty, so applying this migration sends no schema commands and only records it as
        /// applied.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Operations run in the listed order. A rollback stops at the first one whose table or
        /// column is absent from the database.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DeleteDate",
                table: "LandmarkObjectContact");

            migrationBuilder.DropTable(
                name: "LandmarkObjectRescueWard");

            migrationBuilder.DropTable(
                name: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "DocumentArchiveFileCategory",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "DocumentArchiveFileId",
                table: "LandmarkObjectContact");

            migrationBuilder.DropTable(
                name: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropTable(
                name: "LandmarkObjectFireDepartment");

            migrationBuilder.DropTable(
                name: "MissionResourceSSRResult");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContactEntry");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "DocumentArchiveFileId",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "Status",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "DocumentArchiveFileCategory",
                table: "LandmarkObject");

            // The oldClrType of Guid describes SymbolId as non-nullable, and this step makes it
            // nullable. Existing values are kept.
            migrationBuilder.AlterColumn<Guid>(
                name: "SymbolId",
                table: "LandmarkObjectType",
                type: "uniqueidentifier",
                nullable: true,
                oldClrType: typeof(Guid));

            migrationBuilder.DropColumn(
                name: "AlarmDate",
                table: "MissionResource");

            // The three LandmarkObject columns are dropped above before the table itself goes
            // here.
            migrationBuilder.DropTable(
                name: "LandmarkObject");

            migrationBuilder.DropTable(
                name: "LandmarkObjectType");

            migrationBuilder.DropTable(
                name: "MissionResourceSSRData");
        }
    }
}
