/*
 * An EF Core migration that adds a 'cockpit' row to the app_role table and removes it on rollback,
 * both through raw SQL run with suppressTransaction set, so outside the migration's transaction.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


using DomainModel;

namespace Migrations
{
    public partial class addcockpitrole : Migration
    {
        /// <summary>
        /// The insert is guarded by an existence check on code, so running Up when a 'cockpit' row
        /// already exists changes nothing rather than adding a duplicate.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            #region statements
            // script is generated for database of context: DataEntitiesContext
            migrationBuilder.Sql("if not exists (select 1 from [dbo].[app_role] where code = 'cockpit')\r\n    begin\r\n        insert into [dbo].[app_role] (code, name, description, created_by, created_date)\r\n        values ('cockpit', 'Cockpit', 'Cockpit', 'migration-script', getdate());\r\n    end;", suppressTransaction: true);
            #endregion
        }

        /// <summary>
        /// Removes every row whose code is 'cockpit', including one that existed before Up ran,
        /// since Up skips its insert in that case.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            #region undoStatements
            // script is generated for database of context: DataEntitiesContext
            migrationBuilder.Sql("delete from [dbo].[app_role] where code = 'cockpit'", suppressTransaction: true);
            #endregion
        }
    }
}
