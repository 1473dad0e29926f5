/*
 * Changes the PostgreSQL schema behind DataEntitiesContext when Entity Framework Core applies or
 * reverts this migration. Up replaces the integer Priority column of MaterialRequests with an
 * optional PriorityId link to MissionPriority. It also makes two OrderedMaterials links optional,
 * adds several columns, and creates the Supplier, ExternalOrder, ExternalOrderItem,
 * ExternalOrderDocument and MaterialRequestDocument tables with their keys and indexes. Down
 * undoes these steps in reverse dependency order: constraints first, then dependent tables before
 * the tables they point to, then indexes and columns. Operations run in the order written, so
 * moving a step ahead of the table or column it needs breaks the migration.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260326135422_Ef202603261500")]
    /// <inheridoc />
    public partial class Ef202603261500 : Migration
    {
        /// <summary>
        /// Runs when migrating forward. Each new column is added before the index and foreign key
        /// that use it. Each new table is created after any new table it references, so every
        /// constraint has an existing target.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped here and recreated at the end of Up without an onDelete
            // argument. That switches it from Restrict to MigrationBuilder's default NoAction
            // while the column itself becomes optional.
            migrationBuilder.DropForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials");

            // Dropping Priority discards its stored values. PriorityId, added below, takes its
            // place, but nothing here copies the old numbers across, so every existing request
            // starts with a null PriorityId.
            migrationBuilder.DropColumn(
                name: "Priority",
                schema: "public",
                table: "MaterialRequests");

            // The column is required, so existing StockItems rows need a value when it is added;
            // each of them receives 0.0.
            migrationBuilder.AddColumn<double>(
                name: "TargetQuantity",
                schema: "public",
                table: "StockItems",
                type: "double precision",
                nullable: false,
                defaultValue: 0.0);

            // Nullable with no default, so existing PredefinedMaterials rows get no value here.
            migrationBuilder.AddColumn<DateTime>(
                name: "DeleteDate",
                schema: "public",
                table: "PredefinedMaterials",
                type: "timestamp with time zone",
                nullable: true);

            // Nullable link from an organogram area to a Mission. The unique index and the foreign
            // key for it are created near the end of Up.
            migrationBuilder.AddColumn<Guid>(
                name: "MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea",
                type: "uuid",
                nullable: true);

            // Makes MaterialRequestId optional and gives it no default, so the old default
            // expression is removed. From here on, an ordered material can exist without a
            // material request.
            migrationBuilder.AlterColumn<Guid>(
                name: "MaterialRequestId",
                schema: "public",
                table: "OrderedMaterials",
                type: "uuid",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uuid",
                oldDefaultValueSql: "'00000000-0000-0000-0000-000000000000'::uuid");

            // Same change for LandmarkObjectId. Its foreign key was dropped at the start of Up and
            // is restored after this alteration.
            migrationBuilder.AlterColumn<Guid>(
                name: "LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials",
                type: "uuid",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uuid",
                oldDefaultValueSql: "'00000000-0000-0000-0000-000000000000'::uuid");

            // Added without a default, so existing OrderedMaterials rows stay valid with null
            // here.
            migrationBuilder.AddColumn<Guid>(
                name: "OrganogramAreaId",
                schema: "public",
                table: "OrderedMaterials",
                type: "uuid",
                nullable: true);

            // Nullable double precision quantity. Unlike TargetQuantity above, existing rows hold
            // null rather than 0.
            migrationBuilder.AddColumn<double>(
                name: "OrganogramStockQuantity",
                schema: "public",
                table: "OrderedMaterials",
                type: "double precision",
                nullable: true);

            // Nullable link from MaterialRequests to OrganogramArea; its index and foreign key are
            // created later in Up.
            migrationBuilder.AddColumn<Guid>(
                name: "OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests",
                type: "uuid",
                nullable: true);

            // Replacement for the dropped integer Priority: a nullable reference into
            // MissionPriority, indexed and constrained further down.
            migrationBuilder.AddColumn<Guid>(
                name: "PriorityId",
                schema: "public",
                table: "MaterialRequests",
                type: "uuid",
                nullable: true);

            // Attachments for material requests. Each row points to a request and carries a
            // DocumentArchiveFileId, which has no foreign key in this migration. Id comes from
            // gen_random_uuid() when an insert omits it, and the four date columns default to the
            // current UTC time. Column defaults apply only on insert, so the database does not
            // change the modified and updated dates on later updates.
            migrationBuilder.CreateTable(
                name: "MaterialRequestDocument",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Extension = table.Column<string>(type: "text", nullable: true),
                    MaterialRequestId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Key on Id. The same layout of generated Id, SiteId reference and four
                    // defaulted date columns recurs in every table created below.
                    table.PrimaryKey("PK_MaterialRequestDocument", x => x.Id);
                    // Cascade: deleting a material request also deletes its document rows.
                    table.ForeignKey(
                        name: "FK_MaterialRequestDocument_MaterialRequests_MaterialRequestId",
                        column: x => x.MaterialRequestId,
                        principalSchema: "public",
                        principalTable: "MaterialRequests",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Site deletes its material request documents.
                    table.ForeignKey(
                        name: "FK_MaterialRequestDocument_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Supplier data in which every contact and address field is nullable text. DeleteDate
            // is a nullable timestamp that nothing in this migration fills.
            migrationBuilder.CreateTable(
                name: "Supplier",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Street = table.Column<string>(type: "text", nullable: true),
                    StreetNumber = table.Column<string>(type: "text", nullable: true),
                    ZipCode = table.Column<string>(type: "text", nullable: true),
                    City = table.Column<string>(type: "text", nullable: true),
                    Email = table.Column<string>(type: "text", nullable: true),
                    ContactPerson = table.Column<string>(type: "text", nullable: true),
                    PhoneNumber = table.Column<string>(type: "text", nullable: true),
                    Notes = table.Column<string>(type: "text", nullable: true),
                    DeleteDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Key on the generated Id.
                    table.PrimaryKey("PK_Supplier", x => x.Id);
                    // Deleting a Site deletes its suppliers.
                    table.ForeignKey(
                        name: "FK_Supplier_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each external order names a supplier and a landmark object and has its own required
            // address fields, unlike the nullable ones in Supplier. Status is a plain integer with
            // no check constraint, so any int value is accepted by the database.
            migrationBuilder.CreateTable(
                name: "ExternalOrder",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SupplierId = table.Column<Guid>(type: "uuid", nullable: false),
                    Street = table.Column<string>(type: "text", nullable: false),
                    StreetNumber = table.Column<string>(type: "text", nullable: false),
                    ZipCode = table.Column<string>(type: "text", nullable: false),
                    City = table.Column<string>(type: "text", nullable: false),
                    LandmarkObjectId = table.Column<Guid>(type: "uuid", nullable: false),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Key on the generated Id.
                    table.PrimaryKey("PK_ExternalOrder", x => x.Id);
                    // Restrict: a LandmarkObject cannot be deleted while an external order
                    // references it.
                    table.ForeignKey(
                        name: "FK_ExternalOrder_LandmarkObject_LandmarkObjectId",
                        column: x => x.LandmarkObjectId,
                        principalSchema: "public",
                        principalTable: "LandmarkObject",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Deleting a Site deletes its external orders.
                    table.ForeignKey(
                        name: "FK_ExternalOrder_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict: a Supplier referenced by any external order cannot be deleted.
                    // Supplier is created just above, so this constraint has a target.
                    table.ForeignKey(
                        name: "FK_ExternalOrder_Supplier_SupplierId",
                        column: x => x.SupplierId,
                        principalSchema: "public",
                        principalTable: "Supplier",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Attachments for external orders, laid out like MaterialRequestDocument but pointing
            // at ExternalOrder instead of MaterialRequests.
            migrationBuilder.CreateTable(
                name: "ExternalOrderDocument",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DocumentArchiveFileId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Extension = table.Column<string>(type: "text", nullable: true),
                    ExternalOrderId = table.Column<Guid>(type: "uuid", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Key on the generated Id.
                    table.PrimaryKey("PK_ExternalOrderDocument", x => x.Id);
                    // Cascade: documents are deleted together with their external order.
                    table.ForeignKey(
                        name: "FK_ExternalOrderDocument_ExternalOrder_ExternalOrderId",
                        column: x => x.ExternalOrderId,
                        principalSchema: "public",
                        principalTable: "ExternalOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Site deletes its external order documents.
                    table.ForeignKey(
                        name: "FK_ExternalOrderDocument_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each line ties an external order to a predefined material with a required double
            // precision Quantity. No uniqueness is declared, so the same material can appear on
            // several lines of one order.
            migrationBuilder.CreateTable(
                name: "ExternalOrderItem",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ExternalOrderId = table.Column<Guid>(type: "uuid", nullable: false),
                    PredefinedMaterialId = table.Column<Guid>(type: "uuid", nullable: false),
                    Quantity = table.Column<double>(type: "double precision", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateInsertedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateUpdatedInDatabase = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Key on the generated Id.
                    table.PrimaryKey("PK_ExternalOrderItem", x => x.Id);
                    // Restrict, unlike the cascade on documents: an external order that still has
                    // items cannot be deleted until those items are removed.
                    table.ForeignKey(
                        name: "FK_ExternalOrderItem_ExternalOrder_ExternalOrderId",
                        column: x => x.ExternalOrderId,
                        principalSchema: "public",
                        principalTable: "ExternalOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Restrict: a predefined material used on any order line cannot be deleted as
                    // a row. The DeleteDate column added above is separate and is not checked by
                    // this constraint.
                    table.ForeignKey(
                        name: "FK_ExternalOrderItem_PredefinedMaterials_PredefinedMaterialId",
                        column: x => x.PredefinedMaterialId,
                        principalSchema: "public",
                        principalTable: "PredefinedMaterials",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Deleting a Site deletes its external order items.
                    table.ForeignKey(
                        name: "FK_ExternalOrderItem_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unique, so at most one organogram area can point at a given Mission. PostgreSQL
            // treats nulls as distinct in unique indexes, so any number of areas may leave the
            // column null.
            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea",
                column: "MissionAsOrganogramAreaId",
                unique: true);

            // Non-unique index on the new OrganogramAreaId column, created before the constraint
            // that uses it at the end of Up.
            migrationBuilder.CreateIndex(
                name: "IX_MaterialRequests_OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests",
                column: "OrganogramAreaId");

            // Non-unique, so many requests may share one priority.
            migrationBuilder.CreateIndex(
                name: "IX_MaterialRequests_PriorityId",
                schema: "public",
                table: "MaterialRequests",
                column: "PriorityId");

            // Each foreign key column of ExternalOrder gets its own index; this one serves the
            // Restrict check on LandmarkObject deletion.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrder_LandmarkObjectId",
                schema: "public",
                table: "ExternalOrder",
                column: "LandmarkObjectId");

            // Serves lookups by Site and the cascade when a Site is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrder_SiteId",
                schema: "public",
                table: "ExternalOrder",
                column: "SiteId");

            // Serves the Restrict check when a supplier is deleted and lists a supplier's orders.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrder_SupplierId",
                schema: "public",
                table: "ExternalOrder",
                column: "SupplierId");

            // Finds an order's documents and serves the cascade on order deletion.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrderDocument_ExternalOrderId",
                schema: "public",
                table: "ExternalOrderDocument",
                column: "ExternalOrderId");

            // Serves lookups by Site and the Site cascade for external order documents.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrderDocument_SiteId",
                schema: "public",
                table: "ExternalOrderDocument",
                column: "SiteId");

            // Serves the Restrict check on order deletion and lists an order's items.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrderItem_ExternalOrderId",
                schema: "public",
                table: "ExternalOrderItem",
                column: "ExternalOrderId");

            // Serves the Restrict check when a predefined material is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrderItem_PredefinedMaterialId",
                schema: "public",
                table: "ExternalOrderItem",
                column: "PredefinedMaterialId");

            // Serves lookups by Site and the Site cascade for order items.
            migrationBuilder.CreateIndex(
                name: "IX_ExternalOrderItem_SiteId",
                schema: "public",
                table: "ExternalOrderItem",
                column: "SiteId");

            // Finds a request's documents and serves the cascade on request deletion.
            migrationBuilder.CreateIndex(
                name: "IX_MaterialRequestDocument_MaterialRequestId",
                schema: "public",
                table: "MaterialRequestDocument",
                column: "MaterialRequestId");

            // Serves lookups by Site and the Site cascade for request documents.
            migrationBuilder.CreateIndex(
                name: "IX_MaterialRequestDocument_SiteId",
                schema: "public",
                table: "MaterialRequestDocument",
                column: "SiteId");

            // Serves lookups by Site and the Site cascade for suppliers.
            migrationBuilder.CreateIndex(
                name: "IX_Supplier_SiteId",
                schema: "public",
                table: "Supplier",
                column: "SiteId");

            // No onDelete is given, so the default NoAction applies: a MissionPriority still
            // referenced by requests cannot be deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_MaterialRequests_MissionPriority_PriorityId",
                schema: "public",
                table: "MaterialRequests",
                column: "PriorityId",
                principalSchema: "public",
                principalTable: "MissionPriority",
                principalColumn: "Id");

            // Same NoAction default: an organogram area referenced by material requests cannot be
            // deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_MaterialRequests_OrganogramArea_OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests",
                column: "OrganogramAreaId",
                principalSchema: "public",
                principalTable: "OrganogramArea",
                principalColumn: "Id");

            // Recreates the constraint dropped at the start of Up, now with NoAction instead of
            // Restrict; Down brings back Restrict.
            migrationBuilder.AddForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials",
                column: "LandmarkObjectId",
                principalSchema: "public",
                principalTable: "LandmarkObject",
                principalColumn: "Id");

            // Links OrganogramArea to Mission with the default NoAction. Together with the unique
            // index above, each Mission is referenced by at most one area.
            migrationBuilder.AddForeignKey(
                name: "FK_OrganogramArea_Mission_MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea",
                column: "MissionAsOrganogramAreaId",
                principalSchema: "public",
                principalTable: "Mission",
                principalColumn: "Id");
        }

        /// <inheridoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Runs when reverting. Foreign keys on existing tables are dropped first, so the
            // columns and indexes they rely on can be removed afterwards.
            migrationBuilder.DropForeignKey(
                name: "FK_MaterialRequests_MissionPriority_PriorityId",
                schema: "public",
                table: "MaterialRequests");

            // Must go before the OrganogramAreaId column and its index are dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_MaterialRequests_OrganogramArea_OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests");

            // Dropped so it can be recreated with Restrict at the end of Down, after
            // LandmarkObjectId is required again.
            migrationBuilder.DropForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials");

            // Must go before MissionAsOrganogramAreaId and its unique index are dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_OrganogramArea_Mission_MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea");

            // Dependent tables are dropped before the tables they reference: both ExternalOrder
            // child tables before ExternalOrder, and ExternalOrder before Supplier. Dropping a
            // table also removes its rows, indexes and constraints.
            migrationBuilder.DropTable(
                name: "ExternalOrderDocument",
                schema: "public");

            // Has to go before ExternalOrder, which its Restrict foreign key references.
            migrationBuilder.DropTable(
                name: "ExternalOrderItem",
                schema: "public");

            // References only tables that stay, so this drop does not depend on the other new
            // tables.
            migrationBuilder.DropTable(
                name: "MaterialRequestDocument",
                schema: "public");

            // Goes only after its documents and items, whose foreign keys point at it.
            migrationBuilder.DropTable(
                name: "ExternalOrder",
                schema: "public");

            // Dropped last of the new tables, after ExternalOrder, which referenced it.
            migrationBuilder.DropTable(
                name: "Supplier",
                schema: "public");

            // Indexes on tables that remain are dropped explicitly before their columns are
            // removed.
            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea");

            // Index on OrganogramAreaId, dropped ahead of that column.
            migrationBuilder.DropIndex(
                name: "IX_MaterialRequests_OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests");

            // Index on PriorityId, dropped ahead of that column.
            migrationBuilder.DropIndex(
                name: "IX_MaterialRequests_PriorityId",
                schema: "public",
                table: "MaterialRequests");

            // Dropping a column discards its data; applying Up again starts it at 0.0 for every
            // row.
            migrationBuilder.DropColumn(
                name: "TargetQuantity",
                schema: "public",
                table: "StockItems");

            // DeleteDate values on predefined materials are lost here.
            migrationBuilder.DropColumn(
                name: "DeleteDate",
                schema: "public",
                table: "PredefinedMaterials");

            // The link from areas to missions is removed after its constraint and unique index.
            migrationBuilder.DropColumn(
                name: "MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea");

            // Dropped along with the other OrderedMaterials columns added by Up.
            migrationBuilder.DropColumn(
                name: "OrganogramAreaId",
                schema: "public",
                table: "OrderedMaterials");

            // Quantity values stored since Up ran are discarded.
            migrationBuilder.DropColumn(
                name: "OrganogramStockQuantity",
                schema: "public",
                table: "OrderedMaterials");

            // Dropped after its foreign key and index were removed above.
            migrationBuilder.DropColumn(
                name: "OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests");

            // PriorityId values are lost here; the integer Priority re-added below does not
            // recover them.
            migrationBuilder.DropColumn(
                name: "PriorityId",
                schema: "public",
                table: "MaterialRequests");

            // Makes MaterialRequestId required again and sets a column default. Rows saved with
            // null while the column was optional still have to meet the restored NOT NULL rule.
            migrationBuilder.AlterColumn<Guid>(
                name: "MaterialRequestId",
                schema: "public",
                table: "OrderedMaterials",
                type: "uuid",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uuid",
                oldNullable: true);

            // Same for LandmarkObjectId; this runs before its foreign key is recreated at the end
            // of Down.
            migrationBuilder.AlterColumn<Guid>(
                name: "LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials",
                type: "uuid",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uuid",
                oldNullable: true);

            // Brings back the integer Priority as required. Existing rows get 0, because the
            // values dropped by Up are not kept anywhere in this migration.
            migrationBuilder.AddColumn<int>(
                name: "Priority",
                schema: "public",
                table: "MaterialRequests",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            // Final step: the LandmarkObject constraint returns with Restrict, the behaviour it
            // had before Up replaced it.
            migrationBuilder.AddForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials",
                column: "LandmarkObjectId",
                principalSchema: "public",
                principalTable: "LandmarkObject",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
