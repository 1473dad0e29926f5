/*
 * Brings the schema and seed data forward in one Up step: it creates a SimulationTimer table and
 * reshapes it, trims message attachments and mission resources, renumbers events and messages,
 * swaps in a new predefined hospital symbol, links organogram history to its area, and adds an
 * AppSettings key/value table. The steps run in order against one database, so later statements
 * rely on earlier ones; for example, the symbol copy needs the renumbering just before it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DataEntitiesContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20220412141307_AlterDatabase10")]
    public partial class AlterDatabase10 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Ids default to newsequentialid() and the four time columns default to getutcdate(),
            // so inserts may omit them.
            migrationBuilder.CreateTable(name: "SimulationTimer", columns: table => new
            {
                Id = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                MissionId = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false),
                DateModified = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                ElapsedTimeMilliseconds = table.Column<long>(type: "bigint", nullable: false, defaultValue: 0L),
                State = table.Column<int>(type: "int", nullable: false),
                EndOfLastTimeInterval = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                SimulationUpdateIntervalPauseDuration = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                UtcTimeOfLastUpdateResult = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                TimeOfLastClientPause = table.Column<global::System.DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                SiteId = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false)
            }, constraints: table =>
            {
                table.PrimaryKey("PK_SimulationTimer", x => x.Id);
                // Restrict means a Mission or Site that still has a timer cannot be deleted until
                // its timer rows are removed.
                table.ForeignKey(name: "FK_SimulationTimer_Mission_MissionId", column: x => x.MissionId, principalTable: "Mission", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Restrict);
                table.ForeignKey(name: "FK_SimulationTimer_Site_SiteId", column: x => x.SiteId, principalTable: "Site", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Restrict);
            });

            // Unique, so each mission has at most one timer per site; its leading MissionId column
            // also serves lookups by mission alone.
            migrationBuilder.CreateIndex(name: "IX_SimulationTimer_MissionId_SiteId", table: "SimulationTimer", columns: new[] { "MissionId", "SiteId" }, unique: true);

            // The composite index leads with MissionId, so SiteId gets its own index for the site
            // foreign key.
            migrationBuilder.CreateIndex(name: "IX_SimulationTimer_SiteId", table: "SimulationTimer", column: "SiteId");

            migrationBuilder.UpdateData(table: "Symbol", keyColumn: "SymbolName", keyValue: "Katastrophenschutzleitung im Einsatz", column: "SymbolCategoryEnum", value: 9);

            // SimulationTimer was created above in this same step and nothing has filled it yet,
            // so dropping, renaming and adding columns here touches no rows.
            migrationBuilder.DropColumn(name: "State", table: "SimulationTimer");

            migrationBuilder.RenameColumn(name: "ElapsedTimeMilliseconds", table: "SimulationTimer", newName: "ElapsedTimeTicks");

            migrationBuilder.AddColumn<global::System.Boolean>(name: "IsStarted", table: "SimulationTimer", type: "bit", nullable: false, defaultValue: false);

            // The foreign key goes first, then its index, then the column, because the column
            // cannot be dropped while the constraint and index still use it.
            migrationBuilder.DropForeignKey(name: "FK_MessageAttachment_SimulationMessage_SimulationMessageId", table: "MessageAttachment");

            migrationBuilder.DropIndex(name: "IX_MessageAttachment_SimulationMessageId", table: "MessageAttachment");

            migrationBuilder.DropColumn(name: "SimulationMessageId", table: "MessageAttachment");

            // Renaming keeps the event numbers under the new name, whereas the Number column on
            // SimulationMessage is dropped below and its values are lost.
            migrationBuilder.RenameColumn(name: "Number", table: "SimulationEvent", newName: "LocalNumber");

            // The default of 0 fills every existing message row, which the non-null column needs.
            migrationBuilder.AddColumn<global::System.Int32>(name: "Grade", table: "SimulationMessage", type: "int", nullable: false, defaultValue: 0);

            migrationBuilder.AddColumn<global::System.Int32>(name: "LevelOfSentMessage", table: "SimulationMessage", type: "int", nullable: false, defaultValue: 0);

            // Nullable, so existing events get NULL rather than a default.
            migrationBuilder.AddColumn<global::System.String>(name: "GlobalNumber", table: "SimulationEvent", type: "nvarchar(max)", nullable: true);

            migrationBuilder.DropColumn(name: "Number", table: "SimulationMessage");

            // Moves the existing symbol off code 300 so the copy below can take that code without
            // clashing.
            migrationBuilder.Sql(sql: $" UPDATE [Symbol] SET PredefinedSymbol = 100300 WHERE PredefinedSymbol = 300");

            // Copies every row now marked 100300 into a new row whose Id is the interpolated
            // constant, written into the SQL as a literal, and whose PredefinedSymbol is 300.
            // Every other column is carried over unchanged.
            migrationBuilder.Sql(sql: $" INSERT INTO  [Symbol] ([Id] ,[DateCreated] ,[DateModified] ,[SiteId] ,[SymbolName] ,[SymbolCategoryEnum] ,[IsResourceBaseSymbol] ,[IsMissionSymbol] ,[HasLabel] ,[SymbolXmlNotCompressed] ,[PredefinedSymbol] ,[SymbolXmlCompressed] ,[Image] ,[DeleteDate] ,[SymbolRenderer] ,[DateInsertedInDatabase] ,[DateUpdatedInDatabase] ,[SkipInitialSynchronization])\r\n                         SELECT '{(global::Common.Consts.SymbolsIds.ObjectManagementHospitalSymbolId)}',[DateCreated],[DateModified],[SiteId],[SymbolName],[SymbolCategoryEnum],[IsResourceBaseSymbol],[IsMissionSymbol],[HasLabel],[SymbolXmlNotCompressed], 300, [SymbolXmlCompressed],[Image],[DeleteDate],[SymbolRenderer],[DateInsertedInDatabase],[DateUpdatedInDatabase],[SkipInitialSynchronization]\r\n                         FROM Symbol\r\n                         WHERE PredefinedSymbol = 100300");

            // Landmark types with SystemType 1 are repointed to the symbol inserted just above, so
            // this must run after that insert.
            migrationBuilder.Sql(sql: $" UPDATE [LandmarkObjectType] SET SymbolId = '{(global::Common.Consts.SymbolsIds.ObjectManagementHospitalSymbolId)}' WHERE SystemType = 1");

            // The index is created before the foreign key that it supports on OrganogramAreaId.
            migrationBuilder.CreateIndex(name: "IX_OrganogramAreaHistory_OrganogramAreaId", table: "OrganogramAreaHistory", column: "OrganogramAreaId");

            migrationBuilder.AddForeignKey(name: "FK_OrganogramAreaHistory_OrganogramArea_OrganogramAreaId", table: "OrganogramAreaHistory", column: "OrganogramAreaId", principalTable: "OrganogramArea", principalColumn: "Id", onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Restrict);

            // The index is dropped before the column, because SQL Server will not drop a column
            // that an index still covers.
            migrationBuilder.DropIndex(name: "IX_MissionResource_ExternalId_MissionId", table: "MissionResource");

            migrationBuilder.DropColumn(name: "ExternalId", table: "MissionResource");

            // Unlike SimulationTimer, Id has no SQL default, so inserts must supply it. No unique
            // constraint is set on Key, so the schema itself allows duplicate keys.
            migrationBuilder.CreateTable(name: "AppSettings", columns: table => new
            {
                Id = table.Column<global::System.Guid>(type: "uniqueidentifier", nullable: false),
                DateCreated = table.Column<global::System.DateTime>(type: "datetime2", nullable: false),
                DateModified = table.Column<global::System.DateTime>(type: "datetime2", nullable: false),
                Key = table.Column<string>(type: "nvarchar(max)", nullable: false),
                Value = table.Column<string>(type: "nvarchar(max)", nullable: true)
            }, constraints: table =>
            {
                table.PrimaryKey("PK_AppSettings", x => x.Id);
            });
        }
    }
}
