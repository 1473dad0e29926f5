/*
 * An Entity Framework Core migration that, when applied, sets the SkipInitialSynchronization
 * column to 1 on a fixed list of Symbol rows chosen by Id; rolling it back runs no SQL.
 */
namespace DomainModel.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250401094317_SkipInitialSynchronization")]
    public partial class SkipInitialSynchronization : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only rows whose Id is in this list change, and Ids with no matching row are simply
            // not updated, so the statement does not fail on them.
            migrationBuilder.Sql(@"UPDATE Symbol 
   SET SkipInitialSynchronization = 1 
   WHERE Id IN  
   (
       '51377b84-bd08-f011-b6b3-5cb47e46bd91',
       'b8f3c3c0-bd08-f011-b6b3-5cb47e46bd91',
       '0fe487ef-bd08-f011-b6b3-5cb47e46bd91',
       'ebe4c707-bc08-f011-b6b3-5cb47e46bd91',
       'cd4a0f4c-6b06-f011-b6b2-8c3b4a017d4e',
       '393396bc-6b06-f011-b6b2-8c3b4a017d4e',
       'c110042a-6c06-f011-b6b2-8c3b4a017d4e',
       '0c0afa73-6c06-f011-b6b2-8c3b4a017d4e',
       '01d57184-6c06-f011-b6b2-8c3b4a017d4e',
       '06da7597-6c06-f011-b6b2-8c3b4a017d4e',
       'b7645514-6c06-f011-b6b2-8c3b4a017d4e',
       '62095e07-6c06-f011-b6b2-8c3b4a017d4e'
   )");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
