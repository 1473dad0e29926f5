/*
 * EF Core migration that rewrites the MissionRights flags of every Role row so that bits 16 and 32
 * match bit 128; rolling it back leaves the data as updated, because Down does nothing.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250305104934_SetDefaultImportExportPermissionValues")]
    public partial class SetDefaultImportExportPermissionValues : Migration
    {
        /// <summary>
        /// Data migration step
        /// </summary>
        /// <param name="migrationBuilder">The database migration</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Bit 128 decides the other two bits: 130 becomes 178 as 16 and 32 are added, while 48
            // becomes 0 as both are cleared; with no WHERE clause, every row is rewritten.
            migrationBuilder.Sql(@"
UPDATE Role
SET MissionRights = CASE
                WHEN (MissionRights & 128) > 0  
                THEN (MissionRights | 16 | 32)  
                ELSE (MissionRights & ~(16 | 32)) 
             END;
        ");
        }
        /// <inheritdoc/>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
