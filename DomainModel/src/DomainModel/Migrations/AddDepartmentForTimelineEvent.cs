/*
 * Adds a nullable CreatorDepartmentId link from CrmTimelineEvent rows to DepartmentStation and
 * rewrites the CRMRights bit flags on Role rows. Down removes the column, index and foreign key in
 * the reverse order of their creation.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250320134438_AddDepartmentForTimelineEvent")]
    public partial class AddDepartmentForTimelineEvent : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing timeline events stay valid without a creator department.
            migrationBuilder.AddColumn<Guid>(
                name: "CreatorDepartmentId",
                table: "CrmTimelineEvent",
                type: "uniqueidentifier",
                nullable: true);

            // Indexes the new column for lookups by creator department.
            migrationBuilder.CreateIndex(
                name: "IX_CrmTimelineEvent_CreatorDepartmentId",
                table: "CrmTimelineEvent",
                column: "CreatorDepartmentId");

            // Each non-null value must match an existing DepartmentStation Id.
            migrationBuilder.AddForeignKey(
                name: "FK_CrmTimelineEvent_DepartmentStation_CreatorDepartmentId",
                table: "CrmTimelineEvent",
                column: "CreatorDepartmentId",
                principalTable: "DepartmentStation",
                principalColumn: "Id");

            // Roles that have bit 0 of CRMRights set gain bits 2 and 4, and all others lose them,
            // so 1 becomes 21 and 20 becomes 0. Bit 3 is then added for roles named FüAss and S1,
            // and bit 5 for FüAss, S2, S21 and S3.
            migrationBuilder.Sql("    UPDATE Role\r\n    SET CRMRights = CASE\r\n                    WHEN (CRMRights & CAST(POWER(2, 0) AS int)) > 0\r\n                    THEN (CRMRights | CAST(POWER(2, 2) AS int) | CAST(POWER(2, 4) AS int))\r\n                    ELSE (CRMRights & ~ (CAST(POWER(2, 2) AS int) | CAST(POWER(2, 4) AS int)))\r\n                    END;\r\n\r\n    UPDATE Role\r\n    SET CRMRights = CRMRights | CAST(POWER(2, 3) AS int)\r\n    WHERE Name IN ('FüAss', 'S1');\r\n\r\n    UPDATE Role\r\n    SET CRMRights = CRMRights | CAST(POWER(2, 5) AS int)\r\n    WHERE Name IN ('FüAss', 'S2', 'S21', 'S3');");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key and index depend on the column, so both are dropped before it.
            migrationBuilder.DropForeignKey(
                name: "FK_CrmTimelineEvent_DepartmentStation_CreatorDepartmentId",
                table: "CrmTimelineEvent");

            migrationBuilder.DropIndex(
                name: "IX_CrmTimelineEvent_CreatorDepartmentId",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "CreatorDepartmentId",
                table: "CrmTimelineEvent");
        }
    }
}
