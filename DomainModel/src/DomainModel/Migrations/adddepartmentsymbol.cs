/*
 * Adds two predefined department symbols to the Symbol table for one site when the migration is
 * applied, and deletes them again by name when it is rolled back. Each row carries an image
 * embedded as a Base64 string and decoded to bytes at run time. No schema changes are made; only
 * seed data.
 */
using System;
using static Common.Consts;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250304091008_add-department-symbol")]
    /// <inheritdoc />
    public partial class adddepartmentsymbol : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each value row maps position by position onto the column list, so both rows get
            // category 6, all three flags false, and null compressed XML and delete date. They
            // differ only in name, PredefinedSymbol number (800 and 801) and image. Adding a
            // column means adding a value at the same position in every row.
            migrationBuilder.InsertData(
                table: "Symbol",
                columns: new[] { "SiteId", "SymbolName", "SymbolCategoryEnum", "IsResourceBaseSymbol", "IsMissionSymbol", "HasLabel", "SymbolXmlCompressed", "PredefinedSymbol", "Image", "DeleteDate" },
                values: new object[,]
                {
                    { SitesIds.CommandxSiteId, "Department", 6, false, false, false, null, 800, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAAXNSR0IArs4c6QAAAbhJREFUWEft1rlrFVEUx/FP/gKLFCI2doKilQpaGdNq4da6gSm0iLFTcAftXAotFNxat8K0LpWBaKUo2NmIWKTwL9A5cgKTYfJmRh88hbnVvHvPPb/v/O6Zd+6YEY+xEev7bwE24Sh2pIMvcQfvujr6Jw7swS2sxJcUXIPvOIanXSC6ApzAtRSIN57K59vpSPycwfW2EF0ArmbyyH0JZysiF3Em5wLyZBuItgCPsTcTHs8jqMsfR3AzF55gXxNEG4B5bMZC2vysIenuLMhxvMWWQfGDAFbgcxbbRxxBwLQZIXoX67M41xbH96Nu43IAG/A+N7zAweLtv7ZRLsWsxgNM5tzG4hg/VHPUAaxDvHGMhyneUXtJeEAcyJlw5FN5tQ7gDbbiCk7/jXJp72Wcwhy2NQH8zIA2BdqFrzZvnUgP8E87EE0nimmxB1RrIHpCFO9ikyqvD6UGDuFeQ+Udxv2amKEAnMc5XCgE4rk8Bq1FXA/QO9A70NqBV9je8K3vwmwlZieeN+x7jYmmbhjfc9zlonfXjUeYxrfK4ircKO4S+5fZF3eMuFsu+f8Ydsvt0p5/x/YAI3fgF9GgcCGRy9vYAAAAAElFTkSuQmCC"), null },
                    { SitesIds.CommandxSiteId, "Department Home", 6, false, false, false, null, 801, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAAXNSR0IArs4c6QAAATxJREFUWEft1ksuREEUxvFfr8BQrEBCGCFhhDETjyWYmHhsABvwmJhYgseEMUYkGBESKxBDK+BWohN9c7urbqc7nZZ7Zjd1Hv/7VZ2qU9Njq/W4vr4FmMAa5n8VvMYJnsoq2o4CSzjGYK7YJ9ZxUQaiLMAmDiIFtnCYClEGYB8heYoFyO0Ux1SAMyynJPzjc46VWEwKwAMmY4marD9iqlVsK4ABvBcctrIs4XAOZ9v3VRTYDGAMz2UrRfzHs218yfsUAYzgtcPF6+lG8fY3dxHAHaa7BHCPmRjAd5eK19M2/HSRAhVApUBfKLCXHendXLeE752EDupIF1QAlQL/W4EbzEbaaRFXOZ8FXEbibjEXew1DP4dZLrzdRXaKDXzkFodwlM0Sq03iwowRZsuG+yNlJky4W9p3qQB6rsAPe688IbTZdvgAAAAASUVORK5CYII="), null }
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are matched only by SymbolName, so this removes every Symbol row named
            // 'Department' or 'Department Home', whatever its SiteId or PredefinedSymbol value.
            migrationBuilder.Sql($"DELETE FROM Symbol WHERE SymbolName IN ('Department', 'Department Home')");
        }
    }
}
